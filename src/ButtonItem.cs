/*
 * Runs one store button for a weapon or an upgrade. Refresh reads the name, description, price and
 * bought/selected flags from PlayerPrefs, works out a status and shows one of four matching child
 * objects. OnClick either selects an owned item or buys an affordable one. After any change it
 * broadcasts Refresh to its grandparent so sibling buttons re-read the shared PlayerPrefs. A
 * purchase also refreshes the home container, since the coin total changed.
 */
using UnityEngine;

public class ButtonItem : MonoBehaviour 
{	
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// DisabledPrice means not bought but affordable, and DisabledNotPrice means not bought and too
	/// expensive. EnabledUsing means bought and selected, and EnabledNotUsing means bought but not
	/// selected.
	/// </summary>
	public enum ItemStatus {DisabledPrice, DisabledNotPrice, EnabledUsing, EnabledNotUsing}
	
	public GameObject disabledPrice;
	public GameObject disabledNotPrice;
	public GameObject enabledUsing;
	public GameObject enabledNotUsing;
	
	public UILabel price1;
	public UILabel price2;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UISprite sprite;
	
	public ItemStatus itemStatus;
	/// <summary>
	/// This index goes into every PlayerPrefs key (for example weapon-3-price) and into the sprite
	/// name.
	/// </summary>
	public int id;
	/// <summary>
	/// Chooses the weapon- or upgrade- key prefix. Selecting a weapon deselects the other weapons;
	/// selecting an upgrade leaves other upgrades alone.
	/// </summary>
	public bool weapon = true;
		
	void OnClick()
	{
		if (itemStatus == ItemStatus.EnabledNotUsing)
		{
			MonophonicTracks.instance.Play(GlobalStuff.instance.select, 1);
			
			if (weapon)
			{				
				// Every weapon index below the stored weapon count is set to unselected, except
				// this id, which is set to selected.
				for (int i = 0 ; i < PlayerPrefs.GetInt("weapon-#") ; i++)
					if (i != id)
						PlayerPrefs.SetInt("weapon-" + i + "-selected", 0);
					else
						PlayerPrefs.SetInt("weapon-" + i + "-selected", 1);
				itemStatus = ItemStatus.EnabledUsing;
			}
			else
				PlayerPrefs.SetInt("upgrade-" + id + "-selected", 1);
			
			transform.parent.parent.BroadcastMessage("Refresh");
		}
		else if (itemStatus == ItemStatus.DisabledPrice)
		{
			MonophonicTracks.instance.Play(GlobalStuff.instance.bought, 1);
			
			string theType = weapon ? "weapon-" : "upgrade-";
			
			int coins = PlayerPrefs.GetInt("coins");
			
			int thePrice =  PlayerPrefs.GetInt(theType + id + "-price");
			
			// Affordability is not checked here; the status only reaches DisabledPrice when
			// Refresh found price <= coins. For example, 500 coins and a price of 300 leaves 200.
			PlayerPrefs.SetInt("coins", coins - thePrice);

			if (googleAnalytics != null)
				googleAnalytics.LogEvent("Item", "Bought", PlayerPrefs.GetString(theType + id + "-name"), thePrice);
			
			if (weapon)
			{		
				for (int i = 0 ; i < PlayerPrefs.GetInt("weapon-#") ; i++)
					if (i != id)
						PlayerPrefs.SetInt("weapon-" + i + "-selected", 0);
					else
					{
						PlayerPrefs.SetInt("weapon-" + i + "-selected", 1);
						PlayerPrefs.SetInt("weapon-" + i + "-bought", 1);
					}
				itemStatus = ItemStatus.EnabledUsing;
			}
			else
			{
				PlayerPrefs.SetInt("upgrade-" + id + "-bought", 1);
				PlayerPrefs.SetInt("upgrade-" + id + "-selected", 1);				
			}
			
			transform.parent.parent.BroadcastMessage("Refresh");
			GameObject.Find("Container Home").BroadcastMessage("Refresh");
		}
	}
	
	void Awake()
	{
		// Asks every button under the same grandparent, this one included, to load its state.
		transform.parent.parent.BroadcastMessage("Refresh");
	}
	
	public void Refresh()
	{
		string theType = weapon ? "weapon-" : "upgrade-";
		
		nameLabel.text = PlayerPrefs.GetString(theType + id + "-name");
		descriptionLabel.text = PlayerPrefs.GetString(theType + id + "-description");
		price2.text = price1.text = PlayerPrefs.GetInt(theType + id + "-price").ToString("N0");
		sprite.spriteName = theType + id.ToString();	
		
		// Each branch tests the bought flag first. A missing key reads as 0, so an item with no
		// saved data counts as not bought.
		if ((PlayerPrefs.GetInt(theType + id + "-bought") == 1) && (PlayerPrefs.GetInt(theType + id + "-selected") == 1))
			itemStatus = ItemStatus.EnabledUsing;		
		else if ((PlayerPrefs.GetInt(theType + id + "-bought") == 1) && (PlayerPrefs.GetInt(theType + id + "-selected") != 1))
			itemStatus = ItemStatus.EnabledNotUsing;		
		else if ((PlayerPrefs.GetInt(theType + id + "-bought") != 1) && (PlayerPrefs.GetInt(theType + id + "-price") <= PlayerPrefs.GetInt("coins")))
			itemStatus = ItemStatus.DisabledPrice;
		else if ((PlayerPrefs.GetInt(theType + id + "-bought") != 1) && (PlayerPrefs.GetInt(theType + id + "-price") > PlayerPrefs.GetInt("coins")))
			itemStatus = ItemStatus.DisabledNotPrice;
				
		// Exactly one of the four state objects ends up active.
		if (itemStatus == ItemStatus.DisabledPrice)
		{
			disabledPrice.SetActive(true);
			disabledNotPrice.SetActive(false);
			enabledUsing.SetActive(false);
			enabledNotUsing.SetActive(false);
		}
		else if (itemStatus == ItemStatus.DisabledNotPrice)
		{
			disabledPrice.SetActive(false);
			disabledNotPrice.SetActive(true);
			enabledUsing.SetActive(false);
			enabledNotUsing.SetActive(false);
		}	
		else if (itemStatus == ItemStatus.EnabledUsing)
		{
			disabledPrice.SetActive(false);
			disabledNotPrice.SetActive(false);
			enabledUsing.SetActive(true);
			enabledNotUsing.SetActive(false);
		}
		else if (itemStatus == ItemStatus.EnabledNotUsing)
		{
			disabledPrice.SetActive(false);
			disabledNotPrice.SetActive(false);
			enabledUsing.SetActive(false);
			enabledNotUsing.SetActive(true);
		}
	}
}
