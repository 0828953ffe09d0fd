/*
 * Shows the stored "coins" count on the attached label with group separators, so 12345 reads as
 * 12,345 in an English culture.
 */
using UnityEngine;

public class CoinsRefresh : MonoBehaviour {

	public void Refresh(){
		GetComponent<UILabel>().text = PlayerPrefs.GetInt("coins").ToString("N0");
	}
}
