/*
 * This is a sniper gun on the view camera. Shoot casts a ray along the camera's forward, damages
 * the DamageManager it hits, and hands the view to the bullet camera. DisableCamera switches the
 * view back, and Zoom toggles the field of view.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	public float Damage = 50;
	public float Force = 100;
	public float ZoomFieldOfView = 20;
	public Camera BulletCamera;
	private float normalFieldOfView;
	private float range = 1000000;

	void Start () {
		// Zoom toggles between this value and ZoomFieldOfView by exact comparison.
		normalFieldOfView = camera.fieldOfView;
	}

	public void Shoot(){
		RaycastHit hit;
		if(!Physics.Raycast(transform.position,transform.forward,out hit,range))return;
		DamageManager damage = hit.collider.GetComponent<DamageManager>();
		if(damage==null)return;
		damage.ApplyDamage(Damage,transform.forward*Force);
		// The bullet leaves from the rifle; a camera already following a hit turns to the new victim.
		CameraBullet bulletView = BulletCamera.GetComponent<CameraBullet>();
		if(BulletCamera.enabled)bulletView.View(damage.body,transform,hit.point);
		else bulletView.SetUp(damage.body,transform,hit.point);
		BulletCamera.enabled = true;
		camera.enabled = false;
	}

	public void Zoom(){
		camera.fieldOfView = camera.fieldOfView==normalFieldOfView ? ZoomFieldOfView : normalFieldOfView;
	}

	public void DisableCamera(){
		BulletCamera.enabled = false;
		camera.enabled = true;
	}
}
