/*
 * Circles the camera around the target, turning 30 degrees per game second at distance units,
 * easing its height toward 3 and aiming at the target at height 1.25; it also fixes game speed and
 * saves F12 screenshots.
 */
using UnityEngine;

[System.Serializable]
public class SkiCam : MonoBehaviour {
    public Transform target;

    public int showNo = 0;

    public float distance = 10.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    private Vector3 currentVelocity = Vector3.zero;

    private float wantedRotationAngle;

    public float rot = 0f;
    
    public void LateUpdate() {
        // Reapplied every frame, so game time runs at three quarters speed.
        Time.timeScale=0.75f;
        if(Input.GetKeyDown(KeyCode.F12))
            Application.CaptureScreenshot("shot"+showNo+".png");
        if (!target) return;
        
        rot += Time.deltaTime;
        
        wantedRotationAngle = 0 - rot*30;
        var wantedHeight = 3;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        currentRotationAngle = wantedRotationAngle; 

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        var wantedPosition = target.position;
        wantedPosition -= currentRotation * Vector3.forward * distance;
        wantedPosition.y = currentHeight;

        // The factor deltaTime*10 at 0.02 seconds per frame closes 20% of the remaining gap each
        // frame.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime*10);

        var lookPos = target.position;
        lookPos.y = 1.25f;
        transform.LookAt(lookPos);
    }
}
