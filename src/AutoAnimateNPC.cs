/*
 * Copies the public walking flag into the Animator's walking bool every frame.
 */
using UnityEngine;

public class AutoAnimateNPC : MonoBehaviour {

	public bool walking = true;
	private Animator myAnimator;

	void Awake(){
		myAnimator = GetComponent<Animator>();
	}

	void Update(){
		myAnimator.SetBool("walking", walking);
	}
}
