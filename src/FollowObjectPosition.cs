/*
 * Keeps this transform trailing the skier at offsets taken from three marker transforms. Outside
 * the tutorial, it blends between the zoom-in and zoom-out poses by smoothed skier speed. In the
 * tutorial, it holds the jump pose. The follow rate depends on gameSubStatus. For five seconds
 * after GlobalStuff.GameStarted, when upgrade 0 is saved as bought, it snaps to the target
 * instead. The handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class FollowObjectPosition : MonoBehaviour {

	public Transform zoomInTransform;
	public Transform zoomOutTransform;
	public Transform zoomJumpTransform;
	private SkierPhysicsProperties skierPhysicsProperties;
	private GroundCheck skierGroundCheck;
	private Transform myTransform;
	private Vector3 deltaZoomIn;
	private Vector3 deltaZoomOut;
	private Vector3 deltaZoomJumpTransform;
	private bool initTurbo;
	private float speedRatioTarget;
	private float speedRatioCurrent;

	void Awake(){
		skierGroundCheck = GlobalStuff.instance.skier.GetComponent<GroundCheck>();
		myTransform = transform;
		// Offsets are measured once against the skier's position here, so later marker moves do
		// not shift the position. Marker rotations, however, are read every step.
		deltaZoomIn = zoomInTransform.position - GlobalStuff.instance.skierTransform.position;
		deltaZoomOut = zoomOutTransform.position - GlobalStuff.instance.skierTransform.position;
		deltaZoomJumpTransform = zoomJumpTransform.position - GlobalStuff.instance.skierTransform.position;
		skierPhysicsProperties = GlobalStuff.instance.skier.GetComponent<SkierPhysicsProperties>();

        GlobalStuff.GameStarted += HandleGameStarted;
	}

    void OnDestroy()
    {
        // Removing the handler keeps the static event from holding this component after it is
        // destroyed.
        GlobalStuff.GameStarted -= HandleGameStarted;
    }

    void HandleGameStarted()
    {
        // The flag holds only when the saved value is exactly 1. ToggleInitTurbo clears it five
        // seconds later either way.
        initTurbo = PlayerPrefs.GetInt("upgrade-0-bought") == 1;

        StartCoroutine(ToggleInitTurbo());
    }

    IEnumerator ToggleInitTurbo(){
        yield return new WaitForSeconds(5f);
        initTurbo = false;
    }

	void FixedUpdate(){

		Vector3 targetDeltaPosition;
		Quaternion targetDeltaRotation;

		if(GlobalStuff.instance.gameSubStatus != "tutorial"){
			// Speed 40 gives 0.5, halfway between the two poses. Speed 80 gives full zoom-out, and
			// higher ratios are clamped to 1 by Vector3.Lerp and Quaternion.Lerp.
			speedRatioTarget = GlobalStuff.instance.skierPhysicsProperties.speed / 80f;
			// Lerping by deltaTime moves the ratio only a small fraction of the gap each step,
			// which smooths sudden speed changes.
			speedRatioCurrent = Mathf.Lerp(speedRatioCurrent,speedRatioTarget,Time.deltaTime);

			targetDeltaPosition = Vector3.Lerp(GlobalStuff.instance.skierTransform.position + deltaZoomIn ,GlobalStuff.instance.skierTransform.position + deltaZoomOut,speedRatioCurrent);
			targetDeltaRotation = Quaternion.Lerp(zoomInTransform.rotation,zoomOutTransform.rotation,speedRatioCurrent);
		}else{
			targetDeltaPosition = GlobalStuff.instance.skierTransform.position + deltaZoomJumpTransform;
			targetDeltaRotation = zoomJumpTransform.rotation;
		}
		
		float lerp;	
		if(initTurbo){
			// At a 0.02 s step, 999 gives t ≈ 20, which Lerp clamps to 1, so the camera jumps onto
			// the target. Rate 30 covers 60% of the gap per step, and rate 5 covers 10%.
			lerp = 999;
		}else if(GlobalStuff.instance.gameSubStatus == "tutorial"){
			lerp = 30;
		}else if(GlobalStuff.instance.gameSubStatus == "tutorial-smooth-out"){
			lerp = 4;
		}else{
			lerp = 5;
		}

		myTransform.position = Vector3.Lerp(myTransform.position,targetDeltaPosition,Time.deltaTime*(lerp));
		myTransform.rotation = Quaternion.Lerp(myTransform.rotation,targetDeltaRotation,Time.deltaTime*(lerp));
	}
}
