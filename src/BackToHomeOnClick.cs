using UnityEngine;

public class BackToHomeOnClick : MonoBehaviour 
{
	public GUIScreenSwitcher HomeSwitcher;
	public GUIScreenSwitcher StoreSwitcher;
	
	/// <summary>
	/// Both switchers get false, which reverses them: Hide(false) plays the home screen's show
	/// animation forward and Show(false) plays the store's backwards, so home comes back and the store goes.
	/// </summary>
	void OnClick()
	{
		HomeSwitcher.Hide(false);
		StoreSwitcher.Show(false);	
	}
}
