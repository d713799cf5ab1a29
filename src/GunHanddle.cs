using UnityEngine;

public class GunHanddle : MonoBehaviour {
public GameObject Guns;
// Use this for initialization
void Start () {

}

// Update is called once per frame
void Update () {

}
public void SeeBulletRun() {
 // Guns must carry a Gun component; it is looked up on every call.
 Guns.gameObject.GetComponent<Gun>().DisableCamera();
}
public void ZoomSniper(){
 Guns.gameObject.GetComponent<Gun>().Zoom();
}
public void FireSniper()
{
// Plays this object's own audio source before the Gun fires.
transform.audio.Play();
Guns.gameObject.GetComponent<Gun>().Shoot();
}
}
