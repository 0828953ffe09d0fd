/*
 * On a trigger entry by a collider tagged Player or PacoFollower, plays soundFX through
 * MonophonicTracks with a random value between 0.8 and 1.2, then restarts a coroutine that spins
 * and moves the object every fixed step without end.
 */
using UnityEngine;
using System.Collections;

public class ChokeGenericoFake : MonoBehaviour 
{
    public AudioClip soundFX;

    private Vector3 randRotation;
    private Vector3 randTranslation;
    private Transform myTransform;

    private void Awake()
    {
        myTransform = transform;
    }
    void Init()
    {
        StopCoroutine("ExplodeMovement");
        randRotation = new Vector3(Random.value, Random.value, Random.value);
        // Adding 1 to Y gives the upward part 1 to 2, while X and Z stay 0 to 1.
        randTranslation = new Vector3(Random.value, 1f + Random.value, Random.value);
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || other.tag == "PacoFollower")
        {
            MonophonicTracks.instance.Play(soundFX, 5, RandomExt.RandomFloatBetween(0.8f, 1.2f) );
            // Stopping first keeps repeated entries from running two movement loops at once.
            StopCoroutine("ExplodeMovement");
            StartCoroutine("ExplodeMovement");
        }
    }

    IEnumerator ExplodeMovement()
    {
        while(true)
        {
            myTransform.Rotate(randRotation);
            myTransform.Translate(randTranslation * Time.deltaTime * 10f);
            yield return new WaitForFixedUpdate();
        }
    }
}
