/*
 * Spawns one MortarExplosion at this object's position and rotation after a random wait between
 * waitTimeMin and waitTimeMax seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MortarExplosionWaitTimer : MonoBehaviour
{
    public float waitTimeMin;
    public float waitTimeMax;
    public GameObject MortarExplosion;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(Random.Range(waitTimeMin, waitTimeMax));

        Instantiate(MortarExplosion, transform.position, transform.rotation);
    }
}
