/*
 * Empty MonoBehaviour with no members; attaching it changes no behaviour.
 */
using UnityEngine;


public class J_EasyJoystickTemplate : MonoBehaviour
{
}
