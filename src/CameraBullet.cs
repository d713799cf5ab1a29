/*
 * Keeps this object aimed at a target. SetUp first moves it to a random offset around the victim
 * and then aims; View only changes the target. Update re-aims every frame while a target is set.
 */
using UnityEngine;

public class CameraBullet : MonoBehaviour {
	public Transform Bullet;
	public GameObject Target=null;
	public void SetUp(GameObject victim,Transform bullet,Vector3 hitpoint){
		if(victim!=null){
			this.Bullet=bullet;
			
			Target = victim;
			transform.position = victim.transform.position+new Vector3(Random.Range(-25,25),Random.Range(2,5),Random.Range(-25,25));
			transform.LookAt(Target.transform.position);
		}
	}
	public void View(GameObject victim,Transform bullet,Vector3 hitpoint){
		if(victim!=null){
			Target = victim;
			transform.LookAt(Target.transform.position);
		}
	}
	
	void Update () {
		if(Target!=null)
		transform.LookAt(Target.transform.position);
	}
}
