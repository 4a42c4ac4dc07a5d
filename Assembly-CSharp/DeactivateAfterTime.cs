using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Disables objects after they have existed for a certain amount of time.
/// </summary>
public class DeactivateAfterTime : MonoBehaviour
{
    [SerializeField] float _timeToLive = 1;


    //----Code----
    void OnEnable()
    {
        // Restarted on every enable, so a pooled object gets a fresh full lifetime each time it is
        // reused.
        StartCoroutine( Count() );
    }

    IEnumerator Count()
    {
        yield return new WaitForSeconds( _timeToLive );
        gameObject.SetActive( false );
    }
}
