/*
 * Gives a dog a random chance to bark while its Rigidbody2D moves fast enough, checked every
 * tickPeriod seconds by a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class DogSoundPlayer : SoundPlayer 
{
    public float minBarkSpeed = 1;
    public float barkChance = 0.1f;
    public float tickPeriod = 0.5f;

    Rigidbody2D _rigidbody;
    float minBarkSpeedSquared;

    void Start () 
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        // Squared once so each tick compares with sqrMagnitude; later edits to minBarkSpeed are
        // not picked up.
        minBarkSpeedSquared = minBarkSpeed * minBarkSpeed;
        StartCoroutine(BarkIfRunning());
    }

    IEnumerator BarkIfRunning()
    {
        while (true)
        {
            if (_rigidbody.velocity.sqrMagnitude >= minBarkSpeedSquared)
            {
                Debug.Log("Dog moving fast enough. Chance of barking.");
                if (Random.value <= barkChance)
                {
                    PlaySound();
                }
            }
            yield return new WaitForSeconds(tickPeriod);
        }
    }
}
