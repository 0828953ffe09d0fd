using UnityEngine;

public class GooglePlayServicesSingleton : MonoBehaviour {

	public static bool autenticated = false;

	void Awake(){
		// Signs in before GameDataLoader.Start syncs.
		Social.localUser.Authenticate((bool success) => {
			autenticated = success;
		});
	}
}
