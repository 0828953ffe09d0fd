/*
 * Loads whether each of the first five achievements is already unlocked, then once a second checks
 * the skier's distance and announces every newly passed threshold until the run ends.
 */
using UnityEngine;
using System.Collections;

public class AchievementsCheck : MonoBehaviour 
{
	bool[] achMeters;
	
	void Awake () 
	{
		achMeters = new bool[20];	
	}
	
	void Start()
	{
		for (int i = 0 ; i < 5 ; i++)
			achMeters[i] = PlayerPrefs.GetInt("achievement-" + i + "-unlocked") == 1 ? true : false;			
		
		StartCoroutine(CheckAchievements());
	}
	
	IEnumerator CheckAchievements()
	{
		while (!GlobalStuff.instance.busted)
		{
			for (int i = 0 ; i < 5 ; i++)
			{
				// Thresholds double for each achievement: i=0 needs more than 2^9 = 512, and i=4
				// needs more than 2^13 = 8192. Setting the flag keeps each one from firing twice.
				if ((!achMeters[i]) && (GlobalStuff.instance.skierPhysicsProperties.distance > Mathf.Pow(2, i+9)))
				{
					achMeters[i] = true;
					MessageboxManager.instance.NewAchivement(i);						
				}
			}
			
			yield return new WaitForSeconds(1);
		}
	}
}
