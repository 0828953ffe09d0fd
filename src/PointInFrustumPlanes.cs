/*
 * Reports whether a unit cube centred on a point touches the attached camera's view frustum.
 */
using UnityEngine;
public class PointInFrustumPlanes : MonoBehaviour
{
    Camera cam;
    Plane[] planes;
    
    void Awake()
    {
       cam = GetComponent<Camera>();
    }
        
    public bool PointInCamera(Vector3 point) {
      Bounds b = new Bounds(point, Vector3.one);
      // Recomputed on every call, so camera movement is taken into account.
      planes = GeometryUtility.CalculateFrustumPlanes(cam);
      return GeometryUtility.TestPlanesAABB(planes,b);
    }
}
