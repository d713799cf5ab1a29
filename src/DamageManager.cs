/*
 * Plays one random clip from hitsound, then passes the hit to the Status on body with damage and
 * velocity multiplied by DamageMult.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
public AudioClip[] hitsound;
public GameObject body;
public int DamageMult = 1;
void Start () {

}

public void ApplyDamage(float damage,Vector3 velocity){
	if(hitsound.Length>0)AudioSource.PlayClipAtPoint(hitsound[Random.Range(0,hitsound.Length)],transform.position);
	if(body!=null && body.GetComponent<Status>()!=null)body.GetComponent<Status>().ApplyDamage(damage*DamageMult,velocity*DamageMult);
}




}
