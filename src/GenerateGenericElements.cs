/*
 * Spawns pooled objects around this object like GenerateElementsWithPerlin, but density and
 * variety grow with the skier's distance. Each scan recomputes the noise threshold from distance
 * and accepts cells whose noise is below it, so more cells qualify as the run goes on. Each spawn
 * picks a pool from poolNames, with more pools allowed as distance grows. Init clears the
 * used-cell list and restarts the scan coroutine, which repeats every 0.2 to 0.4 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateGenericElements : MonoBehaviour {
	
    public string[] poolNames;
	
    private float perlinThreshold;
    private Transform myTransform;
	
    private float creationThreshold = 250;
    private float maxDifference = 0.01f;
	
    private List<Vector3> elementPositions;
	
    /// <summary>
    /// Index of the pool chosen for the latest spawn; overwritten on every spawn.
    /// </summary>
    private int selectedPool;
	
    public float scaleRandomBetweenMin = 0.8f;
    public float scaleRandomBetweenMax = 1.2f;
	
    public int sections = 20;
	
    private void Awake() {
        myTransform = transform;
        elementPositions = new List<Vector3>();
    }
	
    public void Init() {
        // regenerate list of possition used for elements
        elementPositions.Clear();

        // stop elements generation if was playing
        StopAllCoroutines();

        // create elements repeatedly
        StartCoroutine(SpawnElements());

    }
	
	private IEnumerator SpawnElements() {
		
        while (true) {
           
			// Beyond 110 m the threshold is distance/1000; for example, 300 m gives 0.3. At or
			// below 110 m it is 0, so only noise values under 0 pass.
			if (GlobalStuff.instance.skierPhysicsProperties.distance > 110) {	
				perlinThreshold = GlobalStuff.instance.skierPhysicsProperties.distance / 1000;
			} else {
				perlinThreshold = 0;
			}
			
			float chunkWidth = 240;
			
			for (float x = 0; x < chunkWidth; x += chunkWidth / sections) {
                for (float z = 0; z < chunkWidth; z += chunkWidth / sections) {
					
					// Maps grid offsets to world space the same way as the Perlin generator: x
					// from -120, z from +120 down.
					Vector3 newPosition = myTransform.position + new Vector3(-chunkWidth / 2 + x, 0, chunkWidth / 2 - z);				
						
					// Same cell filter as the Perlin generator, except that the noise test is
					// reversed.
					if (GlobalStuff.instance.pointInFrustrumPlanesOut.PointInCamera(newPosition) && !GlobalStuff.instance.pointInFrustrumPlanesIn.PointInCamera(newPosition) &&
						PointInChunk(myTransform.position, newPosition) && !ElementCreatedAtPosition(new Vector3(x, z, 0)) && PerlinElement(newPosition, perlinThreshold)) {
						
						// One more pool becomes eligible every 200 m. For example, 450 m gives 1 +
						// 2.25 = 3.25, which truncates to 3, so Random.Range(0, 3) picks index 0,
						// 1 or 2. The result is capped at poolNames.Length.
						int maxPool = (int) Mathf.Min(1 + GlobalStuff.instance.skierPhysicsProperties.distance / 200, poolNames.Length);
						selectedPool = UnityEngine.Random.Range(0, maxPool);
						
						GameObject newElement = SmartPool.Spawn(poolNames[selectedPool]);
						
                        if (newElement == null) {
                            print(poolNames[selectedPool] + " pooled object null");
                        }
						else {
						
							// Jitter of up to 10 units; no random scale is applied here.
							newElement.transform.position = newPosition + new Vector3(UnityEngine.Random.value * 10, 0, UnityEngine.Random.value * 10);

							newElement.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
						
							// remember position of current element, to avoid test repeted position next time				
							elementPositions.Add(new Vector3(x, z, 0));
							
						}
						
					}
					
				}
			}
            // Random delay of 0.2 to 0.4 seconds between scans.
            yield return new WaitForSeconds(0.2f + UnityEngine.Random.value * 0.2f);
			
		}
		
	}

    private bool PointInChunk(Vector3 chunkPosition, Vector3 point) {
        // Strict bounds exclude the grid's first row and column, whose offsets sit exactly on the
        // ±120 edge.
        if (point.x > chunkPosition.x - 120 && point.x < chunkPosition.x + 120 && point.z > chunkPosition.z - 120 && point.z < chunkPosition.z + 120) {
			return true;
		}
        return false;
    }
 
    // given a position see if we create the element there
    private bool ElementCreatedAtPosition(Vector3 position) {

        // search precalculated possitions
        foreach (Vector3 elementPosition in elementPositions) {
            // Treats grid keys within 0.01 as the same cell, which for these whole-step offsets
            // means equal.
            if (Vector3.Distance(elementPosition, position) < maxDifference){
                return true;
			}
        }
		
        return false;
		
    }
	
	private bool PerlinElement(Vector3 position, float threshold) {
		
		Vector2 perlin = GlobalStuff.instance.randomSeedVector2 + new Vector2(position.x * 0.02f, position.z * 0.02f);
			
		float p = Mathf.PerlinNoise(perlin.x,perlin.y);
			
        // Low-noise cells spawn, so raising the threshold with distance fills more of the grid.
        if (p < threshold) {
            return true;
        }
		
        return false;
		
	}
}
