/*
 * Runs two coroutines from Start: one rolls dogCloseBaaChance every dogTickPeriod while
 * DistanceToClosest is within baaOnDogWithin, the other rolls randomBaaChance every
 * randomTickPeriod otherwise. For any one distance at most one condition holds, and each plays at
 * its own volume.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RunAwayInfo))]
public class SheepSoundPlayer : SoundPlayer 
{
    public float baaOnDogWithin = 2;
    public float dogCloseBaaChance = 0.5f;
    public float randomBaaChance = 0.01f;

    public float dogTickPeriod = 0.2f;
    public float randomTickPeriod = 0.2f;

    public float dogBaaVolume = 1;
    public float randomBaaVolume = 0.5f;
    
    RunAwayInfo runAwayInfo;

	void Start () {
	    runAwayInfo = GetComponent<RunAwayInfo>();
        StartCoroutine(BaaOnDogNear());
        StartCoroutine(BaaRandomly());
	}

    IEnumerator BaaOnDogNear()
    {
        while (true)
        {
            float dogDistance = runAwayInfo.DistanceToClosest();
            // Zero or negative distances do not count as near; negatives fall to BaaRandomly,
            // while exactly 0 satisfies neither coroutine.
            if (dogDistance > 0 && dogDistance <= baaOnDogWithin)
            {
                if (Random.value <= dogCloseBaaChance)
                {
                    PlaySound(dogBaaVolume);
                }
            }
            yield return new WaitForSeconds(dogTickPeriod);
        }
    }

    IEnumerator BaaRandomly()
    {
        while (true)
        {
            float dogDistance = runAwayInfo.DistanceToClosest();
            if (dogDistance < 0 || dogDistance > baaOnDogWithin)
            {
                if (Random.value <= randomBaaChance)
                {
                    PlaySound(randomBaaVolume);
                }
            }
            yield return new WaitForSeconds(randomTickPeriod);
        }
    }
}
