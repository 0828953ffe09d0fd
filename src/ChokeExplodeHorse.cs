/*
 * If upgrade 3 was bought, a collision with the Player straightens the player, flings it back and
 * up with a random sideways part, and spawns an explosion here.
 */
using UnityEngine;

public class ChokeExplodeHorse : MonoBehaviour 
{
	public GameObject explosionPrefab;
	
	void OnCollisionEnter(Collision collision) 
	{	
		if ((PlayerPrefs.GetInt("upgrade-3-bought") == 1) && (collision.gameObject.tag == "Player"))
		{
			collision.gameObject.transform.rotation = Quaternion.identity;
			
			// The sideways part is -12 + 24 * Random.value, which ranges from 12 left to 12 right.
			collision.gameObject.rigidbody.velocity = (-Vector3.forward * 75) + (Vector3.up * 30) + (Vector3.left * 12 + Vector3.right * 24 * Random.value);
			
			GameObject explosion = Instantiate(explosionPrefab) as GameObject;
			explosion.transform.position = transform.position;
			explosion.BroadcastMessage("Init");
		}
	}
}
