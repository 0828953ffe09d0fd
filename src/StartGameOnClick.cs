using UnityEngine;

public class StartGameOnClick : MonoBehaviour 
{
	public GUIScreenSwitcher HomeSwitcher;
	
	/// <summary>
	/// Starts the run from the home screen; with the dynamite upgrade it starts with a blast and a turbo.
	/// </summary>
	void OnClick()
	{
		if (GlobalStuff.instance.gameStatus != "intro")
			return;

		HomeSwitcher.Hide(true);
		GlobalStuff.instance.gameStatus = "playing";
		GlobalStuff.instance.skier.rigidbody.isKinematic = false;
		MonophonicTracks.instance.BroadcastMessage("StartMusic");

		if (PlayerPrefs.GetInt("upgrade-0-bought") == 1)
		{
			MonophonicTracks.instance.Play(GlobalStuff.instance.ultraDynamiteClip, 3);
			GlobalStuff.instance.skierPhysicsProperties.ApplyTurbo();
		}

		GlobalStuff.GameStartedEvent();
	}
}
