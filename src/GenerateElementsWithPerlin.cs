/*
 * Scatters pooled objects from one pool around this object, in clusters given by Perlin noise.
 * Init picks a random noise threshold, forgets which cells were used, and restarts the spawn
 * coroutine. Every 0.2 to 0.4 seconds the coroutine scans a grid over a 240-unit square centred on
 * the object. It spawns at a cell that lies inside the outer frustum but not the inner one, falls
 * within the chunk, has not been used, and whose noise exceeds the threshold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateElementsWithPerlin : MonoBehaviour {

    public string poolName = "Tree";

    private float perlinThreshold;
	public float perlinThresholdMin = .5f;
	public float perlinThresholdMax = .5f;

    private Transform myTransform;

    private float creationThreshold = 250;
    /// <summary>
    /// Tolerance used to treat two stored grid keys as the same cell.
    /// </summary>
    private float maxDifference = 0.01f;

    /// <summary>
    /// Grid keys (x, z, 0) of cells already filled since the last Init.
    /// </summary>
    private List<Vector3> elementPositions;

    public float scaleRandomBetweenMin = 0.8f;
    public float scaleRandomBetweenMax = 1.2f;

    /// <summary>
    /// With the default 20, the grid step is 240/20 = 12 units.
    /// </summary>
    public int sections = 20;

    private void Awake() {

        myTransform = transform;

        elementPositions = new List<Vector3>();
    }

    public void Init() {

		// A value between min and max; the defaults are equal, which gives a fixed 0.5.
		perlinThreshold = RandomExt.RandomFloatBetween(perlinThresholdMin, perlinThresholdMax);
	
        // regenerate list of possition used for elements
        elementPositions.Clear();

        // stop elements generation if was playing
        StopAllCoroutines();

        // create elements repeatedly
        StartCoroutine(SpawnElements());

    }
	
	private IEnumerator SpawnElements() {

        while (true) {
			
			float chunkWidth = 240;
			
			for (float x = 0; x < chunkWidth; x += chunkWidth / sections) {
                for (float z = 0; z < chunkWidth; z += chunkWidth / sections) {
					
					// x runs left to right from -120, and z maps to world z from +120 downward.
					Vector3 newPosition = myTransform.position + new Vector3(-chunkWidth / 2 + x, 0, chunkWidth / 2 - z);				
						
					// Only cells between the two frustums pass the first two tests, so spawning
					// happens in that band.
					if (GlobalStuff.instance.pointInFrustrumPlanesOut.PointInCamera(newPosition) && !GlobalStuff.instance.pointInFrustrumPlanesIn.PointInCamera(newPosition) &&
						PointInChunk(myTransform.position, newPosition) && !ElementCreatedAtPosition(new Vector3(x, z, 0)) && PerlinElement(newPosition, perlinThreshold)) {
						
						GameObject newElement = SmartPool.Spawn(poolName);

                        if (newElement == null) {
                            print(poolName + " pooled object null");
                        }
                        else {

                            // Random jitter of up to 10 units in x and z breaks up the grid
                            // pattern.
                            newElement.transform.position = newPosition + new Vector3(UnityEngine.Random.value * 10, 0, UnityEngine.Random.value * 10);

                            newElement.transform.localScale = Vector3.one * RandomExt.RandomFloatBetween(scaleRandomBetweenMin, scaleRandomBetweenMax);

                            // Lets a reused pooled object reset itself; DontRequireReceiver avoids
                            // errors when no component handles Init.
                            newElement.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);

                            // remember position of current element, to avoid test repeted position next time				
                            elementPositions.Add(new Vector3(x, z, 0));

                        }
						
					}
					
				}
			}

            // A random delay of 0.2 to 0.4 seconds between scans.
            yield return new WaitForSeconds(0.2f + UnityEngine.Random.value * 0.2f);
			
		}
		
	}

    private bool PointInChunk(Vector3 chunkPosition, Vector3 point) {
        // Limits are strict: the first row and column (x=0 gives pos.x-120, z=0 gives pos.z+120)
        // fail, so they never spawn.
        if (point.x > chunkPosition.x - 120 && point.x < chunkPosition.x + 120 && point.z > chunkPosition.z - 120 && point.z < chunkPosition.z + 120) {
			return true;
		}
		
        return false;
    }
 
    // given a position see if we create the element there
    private bool ElementCreatedAtPosition(Vector3 position) {
		
        // search precalculated possitions
        foreach (Vector3 elementPosition in elementPositions) {
			
            // Near-equality on grid offsets; since these are multiples of the grid step, it acts
            // as an exact match.
            if (Vector3.Distance(elementPosition, position) < maxDifference){
                return true;
			}
			
        }
		
        return false;
		
    }
	
	private bool PerlinElement(Vector3 position, float threshold) {
		
		// The 0.02 scale means one noise unit spans 50 world units; the session seed shifts the
		// pattern each game.
		Vector2 perlin = GlobalStuff.instance.randomSeedVector2 + new Vector2(position.x * 0.02f, position.z * 0.02f);
		
		float p = Mathf.PerlinNoise(perlin.x,perlin.y);
		
        // High-noise cells spawn, giving clustered patches.
        if (p > threshold) {
            return true;
        }
		
        return false;
		
	}
}
