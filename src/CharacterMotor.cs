/*
 * Moves its object in each Update by inputMoveDirection times speed. A jump from the ground rises
 * at jumpSpeed and falls under gravity until the object is back at the height where the jump
 * began.
 */
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public float speed = 6;
	public float jumpSpeed = 8;
	public float gravity = 20;
	private bool grounded = true;
	private float groundHeight;
	private float verticalSpeed;

	void Update () {
		Vector3 position = transform.position + inputMoveDirection*speed*Time.deltaTime;
		if(grounded && inputJump){
			grounded = false;
			groundHeight = position.y;
			verticalSpeed = jumpSpeed;
		}
		if(!grounded){
			verticalSpeed -= gravity*Time.deltaTime;
			position.y += verticalSpeed*Time.deltaTime;
			// Lands back at the height the jump started from.
			if(position.y<=groundHeight){
				position.y = groundHeight;
				grounded = true;
			}
		}
		transform.position = position;
	}
}
