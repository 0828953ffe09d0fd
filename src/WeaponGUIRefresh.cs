using UnityEngine;

public class WeaponGUIRefresh : MonoBehaviour {

	public UISprite weaponSprite;
	public UILabel ammoLabel;

	/// <summary>
	/// The weapon that is bought and selected, or -1 when there is none.
	/// </summary>
	public static int CurrentWeaponID(){
		for(int i = 0; i < PlayerPrefs.GetInt("weapon-#"); i++){
			if(PlayerPrefs.GetInt("weapon-" + i + "-bought") == 1 && PlayerPrefs.GetInt("weapon-" + i + "-selected") == 1){
				return i;
			}
		}
		return -1;
	}

	public void Refresh(){
		int id = CurrentWeaponID();
		weaponSprite.spriteName = id == -1 ? "" : "weapon-" + id;
		ammoLabel.text = PlayerPrefs.GetInt("ammo").ToString();
	}
}
