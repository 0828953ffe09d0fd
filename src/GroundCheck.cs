/*
 * Each frame, sets grounded to whether any collider on layerMask lies within 0.1 units of
 * floorCheck's position.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour {

    public Transform floorCheck;
    public LayerMask layerMask;
    public bool grounded = false;

    private void Update() {

        Collider[] groundCollider = Physics.OverlapSphere(floorCheck.position, .1f, layerMask);
        if (groundCollider.Length > 0) {
            grounded = true;
        }
        else {
            grounded = false;
        }

    }
}
