/*
 * Each frame, turns the horizontal and vertical input axes into a CharacterMotor move direction
 * relative to this object's facing, plus a jump flag.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]

public class FPSInputController : MonoBehaviour {
	
	private CharacterMotor motor;
	
	void Awake () {
		motor = GetComponent<CharacterMotor>();
	}
	
	void Update () {
		
		
		
		var directionVector = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
		
		if (directionVector != Vector3.zero) {
			var speed = directionVector.magnitude;
			directionVector /= speed; // make it length 1
			// Clamping to 1 and then squaring softens small input: half tilt (0.5) gives speed
			// 0.25 along the unit direction.
			speed = Mathf.Min(1,speed);
			speed*=speed;
			directionVector*=speed;
		}
		
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = Input.GetButton("Jump");		
	
	
	
	}
}
