/*
 * Drives a single enemy along a hard-coded straight line for 3 seconds, then makes it shoot at the
 * player. MoveObject lerps the position each frame and sets Shoot when done. Once Shoot is set,
 * Update plays the firing animation and starts AIGun.Fire each frame; that coroutine's own flag
 * keeps shots spaced. On death it calls GenerateEnemy on the player's PlayerHealth, destroys
 * itself and leaves a corpse that lasts 10 s.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI12 : MonoBehaviour
{
	public float MoveSpeed = 5;

	public Transform Player;

	public float Health = 100;

	public GameObject DeadReplacement;

	public GameObject AnimObject;

	public Vector3 StartingPoint;

	public Vector3 EndingPoint;

	/// <summary>
	/// Stored as object holding a bool, so equality goes through the Boo runtime helper.
	/// </summary>
	private object Shoot;

	public IEnumerator	Start()
	{
		this.Shoot = false;
		this.StartingPoint = new Vector3(32.75623f, 62.48398f, 258.405f);
		this.EndingPoint = new Vector3(32.75623f, 62.48398f, 235.0946f);
		this.Player = UnityEngine.GameObject.Find("Player").transform;
		yield return this.StartCoroutine(this.MoveObject(gameObject.transform, this.StartingPoint, this.EndingPoint, 3f));
	}

	public void Update()
	{
		transform.LookAt(this.Player);

		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.Shoot, true))
		{
			AnimObject.gameObject.animation.Play("StandingFire");
			this.StartCoroutine(((AIGun)gameObject.transform.gameObject.GetComponent(typeof(AIGun))).Fire());
		}

		// Counts NaN as dead, since the test is "not above zero".
		if (!(this.Health > 0))
		{
			((PlayerHealth)this.Player.gameObject.GetComponent(typeof(PlayerHealth))).GenerateEnemy();
            UnityEngine.Object.Destroy(gameObject);
			// Unity's Destroy takes effect at frame end, so this object's children are still
			// readable for the corpse's pose.
			UnityEngine.GameObject dead = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.DeadReplacement, this.AnimObject.transform.position, this.AnimObject.transform.rotation);
			UnityEngine.Object.Destroy(dead, 10);
		}
	}

	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0;
		var rate = 1f / time;
		while (i < 1.0f)
		{
			this.AnimObject.animation.Play("Run");
			// For time 3, i rises by deltaTime/3; after 1.5 s it is 0.5, halfway along the path,
			// and Lerp clamps the overshoot.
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
