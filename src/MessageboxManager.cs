using UnityEngine;
using System.Collections;

public class MessageboxManager : MonoBehaviour {

	public static MessageboxManager instance;

	public GUIScreenSwitcher messageboxSwitcher;
	public UILabel titleLabel;
	public UILabel textLabel;
	public UISprite sprite;
	public float showSeconds = 3f;

	void Awake(){
		instance = this;
	}

	public void NewMessagebox(string title, string text, string spriteName){
		titleLabel.text = title;
		textLabel.text = text;
		sprite.spriteName = spriteName;
		messageboxSwitcher.Show(true);
		StopCoroutine("HideDelayed");
		StartCoroutine("HideDelayed");
	}

	IEnumerator HideDelayed(){
		// Real time, so the box also hides while the busted screen freezes time.
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(showSeconds));
		messageboxSwitcher.Hide(true);
	}

	/// <summary>
	/// Unlocks, shows and reports an achievement; one already unlocked is not announced again.
	/// </summary>
	public void NewAchivement(int i){
		if(PlayerPrefs.GetInt("achievement-" + i + "-unlocked") == 1){
			return;
		}

		PlayerPrefs.SetInt("achievement-" + i + "-unlocked", 1);
		NewMessagebox(PlayerPrefs.GetString("achievement-" + i + "-name"), PlayerPrefs.GetString("achievement-" + i + "-description"), "achievement-" + i);

		// google play services
		if(GooglePlayServicesSingleton.autenticated && InternetConection.online){
			// A failed report clears the in-sync flag so GameDataLoader resends at next start.
			Social.ReportProgress(PlayerPrefs.GetString("achievement-" + i + "-gplay"), 100, (bool success) => {
				if(!success){
					PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
				}
			});
		}else{
			// Offline or unauthenticated: mark out of sync so it is sent later.
			PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
		}
	}
}
