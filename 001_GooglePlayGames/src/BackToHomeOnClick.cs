using UnityEngine;

public class BackToHomeOnClick : MonoBehaviour 
{
	public GUIScreenSwitcher HomeSwitcher;
	public GUIScreenSwitcher StoreSwitcher;
	
	/// <summary>
	/// Both switchers get false; HomeSwitcher hides before StoreSwitcher shows.
	/// </summary>
	void OnClick()
	{
		HomeSwitcher.Hide(false);
		StoreSwitcher.Show(false);	
	}
}
