/*
 * Moves one enemy into place and then has it shoot. Start stores the Player transform and waits
 * for MoveObject to carry this object from StartingPoint to EndingPoint over three seconds. Only
 * the end of that move sets Shoot, so Update fires only after arrival while always facing the
 * player. When Health, lowered through AdjustHealth, reaches zero, Update spawns a corpse and
 * removes the enemy.
 */
using UnityEngine;
using System.Collections;
public class EnemyAI7 : MonoBehaviour {
	public float MoveSpeed = 5;
	public Transform Player;
	public float Health = 100;
	public GameObject DeadReplacement;
	public GameObject AnimObject;
	
    public Vector3 StartingPoint;  
    public Vector3 EndingPoint;
	private object Shoot;
		IEnumerator Start () 
	{
		Shoot = false;
	StartingPoint = new Vector3 (8.772978f, 27.43785f, 248.126f);
	EndingPoint = new Vector3(8.772978f, 27.43785f, 234.4487f);
	
// Assigned before the first yield, so it is set by the time Update first calls LookAt. If no
// object named Player exists, Find returns null and .transform throws.
Player = GameObject.Find("Player").transform;		
        yield return StartCoroutine( MoveObject(transform, StartingPoint, EndingPoint, 3.0f) );
	       
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.LookAt (Player);
		if (object.Equals(Shoot, true)){
  			AnimObject.animation.Play("StandingFire");
			StartCoroutine(((AIGun)transform.GetComponent(typeof(AIGun))).Fire());
		}
		if (Health <= 0)
		{
			((PlayerHealth)Player.gameObject.GetComponent(typeof(PlayerHealth))).GenerateEnemy();
			
			Destroy(gameObject);
            var dead = (GameObject)Instantiate(DeadReplacement, AnimObject.transform.position, AnimObject.transform.rotation);
            // The corpse copy is removed ten seconds after it is spawned.
            Destroy(dead, 10.0f);
			}
	}
		

	
    	
	
	public IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
    float i = 0.0f;
    float rate = 1.0f/time;
    
	while (i < 1.0f) {
		AnimObject.animation.Play("Run");
        i += Time.deltaTime * rate;
        thisTransform.position = Vector3.Lerp(startPos, endPos, i);
        yield return null;
	}
	
		Shoot = true;
	}
	
	
	public void AdjustHealth (float damage)
	{
	Health = Health - damage;
	}
	
	
	
	
}
