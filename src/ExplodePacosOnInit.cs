/*
 * Runs the sibling ExplodePacos blast through Init, which Start calls.
 */
using UnityEngine;

public class ExplodePacosOnInit : MonoBehaviour {

	void Start(){
		Init();
	}

	void Init(){
		GetComponent<ExplodePacos>().ExplodePacosInRadius();
	}
}
