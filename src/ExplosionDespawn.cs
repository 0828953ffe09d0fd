/*
 * Init runs the sibling ExplodePacos blast, turns emission on for every child particle system,
 * waits delay seconds, turns emission off again, and returns the object to SmartPool. Turning
 * emission off leaves the systems quiet until the next Init.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDespawn : MonoBehaviour {

	public float delay;
	private ParticleSystem[] ps;
	private ExplodePacos explodePacos;

	void Awake(){
		explodePacos = GetComponent<ExplodePacos>();
		ps = GetComponentsInChildren<ParticleSystem>();
	}

	public void Init(){
		explodePacos.ExplodePacosInRadius();
		StartCoroutine(SelfDespawn(delay));
	}

	IEnumerator SelfDespawn(float delay){
		foreach(ParticleSystem p in ps){
			p.enableEmission = true;
		}
		yield return new WaitForSeconds(delay);
		foreach(ParticleSystem p in ps){
			p.enableEmission = false;
		}
		SmartPool.Despawn(gameObject);
	}
}
