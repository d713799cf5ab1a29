/*
 * Fires one delayed raycast shot from the Spawn transform each time Fire runs as a coroutine.
 * After a random pause it plays this object's audio, spawns an impact on untagged surfaces, or
 * damages the "Player" object found in Start.
 */
using System.Collections;
using UnityEngine;

public class AIGun : MonoBehaviour
{
    public Transform Spawn;
    public float FireRate = 0.1f;
    private int range = 1000000;
    public Transform DirtImpact;
    public Transform ConcreteImpact;
    private float DamagePerBullet = 1;
    public GameObject PlayerObject;
    /// <summary>
    /// Cleared during the wait, so Fire coroutines started meanwhile skip their body; a caller may
    /// start Fire every frame yet only one shot is pending.
    /// </summary>
    private bool CanFire = true;

    // Use this for initialization
    public void Start ()
	{
        PlayerObject = GameObject.Find("Player");
        // Resets the global time scale, which the WaitForSeconds pause in Fire scales with.
        Time.timeScale = 1;
    }

	// Update is called once per frame
	public void Update ()
	{
	}

    public void OnGUI()
    {
    }

    public virtual IEnumerator	Fire()
	{
		if (this.CanFire)
		{
			var hit = new RaycastHit();
			// The direction is taken before the wait, while the raycast origin below is read after
			// it.
			UnityEngine.Vector3 fwd = this.Spawn.TransformDirection(Vector3.forward);
			UnityEngine.Debug.DrawRay(this.Spawn.position, fwd);
			// The pause is drawn between 0.5 and 2 seconds.
			float RandomFire = Random.Range(0.5f, 2.0f);
			this.CanFire = false;
			yield return new WaitForSeconds(RandomFire);
			this.CanFire = true;
			this.audio.Play();
			// On a miss the collider in hit stays null, so the null check in the next branch skips
			// damage.
			if (UnityEngine.Physics.Raycast(this.Spawn.position, fwd, out hit, this.range) && hit.collider.tag == "Untagged")
			{
				Object.Instantiate(this.ConcreteImpact, hit.point, Quaternion.FromToRotation(UnityEngine.Vector3.forward, hit.normal));
			}
			else if (hit.collider != null && hit.collider.tag == "Player")
			{
				((PlayerHealth)this.PlayerObject.gameObject.GetComponent(typeof(PlayerHealth))).AdjustPlayerHealth(this.DamagePerBullet);
			}
		}
	}
}
