using UnityEngine;

public class Status : MonoBehaviour {
	// Hands the damage on to the soldier's own script: EnemyAI1 to EnemyAI12 each have AdjustHealth.
	public void ApplyDamage(float damage,Vector3 velocity){
		SendMessage("AdjustHealth",damage);
	}
}
