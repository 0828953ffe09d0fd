/*
 * Caches its own transform on Awake and holds a query array and 20-unit threshold.
 */
using UnityEngine;

public class DespawnGroundObjectsNear : MonoBehaviour 
{
    private Transform myTransform;

    GameObject[] query;
    float distanceThreshold = 20.0f;

    private void Awake()
    {
        myTransform = transform;
    }
}
