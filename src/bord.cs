/*
 * On start, moves the object to the main camera's bottom-left (type 1) or bottom-right (type 2)
 * screen corner, 8 units ahead; other types leave it unmoved.
 */
using UnityEngine;


public class bord : MonoBehaviour
{
  public   int type;

   private  Camera cam;

    public void	Start()
	{
		this.cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (this.type == 1)
		{
			transform.position = this.cam.ScreenToWorldPoint(new UnityEngine.Vector3(0f, 0f, 8f));
		}
		else if (this.type == 2)
		{
			transform.position = this.cam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0f, 8f));
		}
	}
}
