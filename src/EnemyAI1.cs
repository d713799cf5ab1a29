/*
 * Runs one enemy that slides along a fixed path, then shoots at the player until its health runs
 * out. Start runs MoveObject, which lerps the object from StartingPoint to EndingPoint over 3 s
 * and then sets Shoot. From then on, Update starts the AIGun's Fire coroutine on this object every
 * frame. At zero health it asks the player's PlayerHealth to GenerateEnemy and swaps itself for a
 * corpse.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI1 : MonoBehaviour
{
	public float MoveSpeed = 5;

	public Transform Player;

	public float Health = 100;

	public GameObject DeadReplacement;

	public GameObject AnimObject;

	public Vector3 StartingPoint;

	public Vector3 EndingPoint;

	/// <summary>
	/// Holds a boxed bool, so Update compares it through the Boo runtime equality helper.
	/// </summary>
	private object Shoot;

	public IEnumerator	Start()
	{
		this.Shoot = false;
		this.StartingPoint = new UnityEngine.Vector3(-69.7989f, 27.88768f, 145.7451f);
		this.EndingPoint = new UnityEngine.Vector3(-37.74268f, 27.88768f, 131.3766f);
		this.Player = UnityEngine.GameObject.Find("Player").transform;
		yield return this.StartCoroutine(this.MoveObject(this.gameObject.transform,this.StartingPoint,this.EndingPoint,3f));
	}

	public void Update()
	{
		transform.LookAt(this.Player);

		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.Shoot, true))
		{
			AnimObject.gameObject.animation.Play("StandingFire");
			this.StartCoroutine(((AIGun)gameObject.transform.gameObject.GetComponent(typeof(AIGun))).Fire());
		}


		// Also true for NaN health, since NaN > 0 is false.
		if (!(this.Health > 0))
		{
			((PlayerHealth)this.Player.gameObject.GetComponent(typeof(PlayerHealth))).GenerateEnemy();
			Destroy(this.gameObject);
			// Destroy is deferred to the end of the frame, so AnimObject can still be read here.
			UnityEngine.GameObject dead = (UnityEngine.GameObject)Instantiate(this.DeadReplacement, this.AnimObject.transform.position, this.AnimObject.transform.rotation);
			Destroy(dead, 10);
		}
	}

	public virtual IEnumerator	MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0;
		var rate = 1f / time;
		while(i < 1f)
		{
			this.AnimObject.animation.Play("Run");
			// With time 3, rate is 1/3; at 60 fps i grows by about 0.0056 a frame, reaching 1
			// after about 180 frames. Lerp clamps i above 1 to endPos.
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);

			yield return null;
		}
		this.Shoot = true;
	}

	public virtual void AdjustHealth(float damage)
	{
		this.Health -= damage;
	}
}
