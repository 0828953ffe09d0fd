using UnityEngine;

public class SkierWeaponManager : MonoBehaviour {

	public delegate void VoidDelegate();

	public static event VoidDelegate NewAmmo;
	public static event VoidDelegate Shoot;

	// One pool a weapon, by weapon id; each shot carries ExplodePacos and ExplodePacosOnInit.
	public string[] weaponPools;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Ammo"){
			SmartPool.Despawn(other.gameObject);
			if(NewAmmo != null){
				NewAmmo();
			}
		}
	}

	void Update(){
		// A tap while playing with a weapon and ammo fires one shot where the skier is.
		if(Input.GetMouseButtonDown(0) && GlobalStuff.instance.gameStatus == "playing" && GlobalStuff.instance.currentWeaponID != -1 && PlayerPrefs.GetInt("ammo") > 0){
			PlayerPrefs.SetInt("ammo", PlayerPrefs.GetInt("ammo") - 1);
			GameObject shot = SmartPool.Spawn(weaponPools[GlobalStuff.instance.currentWeaponID]);
			shot.transform.position = transform.position;
			shot.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
			if(Shoot != null){
				Shoot();
			}
		}
	}
}
