/*
 * Moves the enemy between two fixed points over three seconds while playing a run animation, then
 * sets the Shoot flag. Each frame it faces the object named "Player" and, once Shoot is set, plays
 * the fire animation and starts the gun's Fire coroutine. When AdjustHealth brings Health to zero
 * or below, it notifies the player's PlayerHealth, destroys itself and spawns a corpse that is
 * removed after ten seconds.
 */
using System;
[System.Serializable]
public class EnemyAI11 : UnityEngine.MonoBehaviour
{
    public float MoveSpeed;
    public UnityEngine.Transform Player;
    public float Health;
    public UnityEngine.GameObject DeadReplacement;
    public UnityEngine.GameObject AnimObject;
    public EnemyAI11()
    {
        MoveSpeed = 5;
        Health = 100;
    }
    private object Shoot;
    public UnityEngine.Vector3 StartingPoint;
    public UnityEngine.Vector3 EndingPoint;
    public virtual System.Collections.IEnumerator Start()
    {
        Shoot = false;
        StartingPoint = new UnityEngine.Vector3(75.03657f, 62.48398f, 252.5922f);
        EndingPoint = new UnityEngine.Vector3(75.03657f, 62.48398f, 235.0946f);
        Player = UnityEngine.GameObject.Find("Player").transform;
        // Shoot stays false until this movement finishes.
        yield return StartCoroutine_Auto(MoveObject(transform, StartingPoint, EndingPoint, 3f));
    }

    public virtual void Update()
    {
        transform.LookAt(Player);
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Shoot, true))
        {
            AnimObject.animation.Play("StandingFire");
            StartCoroutine_Auto(((AIGun)transform.GetComponent(typeof(AIGun))).Fire());
        }
        // Written as !(Health > 0), so zero health also counts as dead.
        if (!(Health > 0))
        {
            ((PlayerHealth)Player.gameObject.GetComponent(typeof(PlayerHealth))).GenerateEnemy();
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.GameObject dead = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DeadReplacement, AnimObject.transform.position, AnimObject.transform.rotation);
            UnityEngine.Object.Destroy(dead, 10);
        }
    }

    public virtual System.Collections.IEnumerator MoveObject(UnityEngine.Transform thisTransform, UnityEngine.Vector3 startPos, UnityEngine.Vector3 endPos, float time)
    {
        float i = 0;
        // With time 3, rate is about 0.333, so at 60 frames per second i grows by about 0.0056 per
        // frame and reaches 1 after about 180 frames.
        float rate = 1.0F / time;
        while (i < 1.0F)
        {
            AnimObject.animation.Play("Run");
            i += UnityEngine.Time.deltaTime * rate;
            // Vector3.Lerp clamps i to 1, so the final step ends exactly on endPos.
            thisTransform.position = UnityEngine.Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
        Shoot = true;
    }

    public virtual void AdjustHealth(float damage)
    {
        Health = Health - damage;
    }

    public virtual void Main()
    {
    }
}
