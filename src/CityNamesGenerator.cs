/*
 * Hands out city names in a loop, starting one past a random index and wrapping to zero after the
 * last entry.
 */
using UnityEngine;

public class CityNamesGenerator : MonoBehaviour {
	public string[] cityNames;
	private int index;

	void Start(){
		index = Random.Range(0,cityNames.Length);
	}

	public string GetCityName(){
		index = (index + 1 == cityNames.Length)?0:(index+1);
		return cityNames[index];
	}
}
