/*
 * Drives the footsteps sound for a sentry. It plays the sound while the sentry neither shoots nor
 * sits in a trench, stops it otherwise, and does nothing while time is slowed or paused.
 */
using UnityEngine;

public class SentryMovement : MonoBehaviour
{
    public float minMoveSpeed, maxMoveSpeed;
    private float moveSpeed;
    [HideInInspector] public bool insideTrench = false;

    private SentryShooting sentryShootingScript;
    private AudioSource FootstepsSound;

    private void Start()
    {
        sentryShootingScript = GetComponentInChildren<SentryShooting>();
        moveSpeed = maxMoveSpeed;
    }

    void Awake()
    {
        // One AudioSource found by name is shared, so every sentry plays and stops the same sound.
        FootstepsSound = GameObject.Find("FootstepsSound").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale < 1)
            return;

        if (sentryShootingScript.isShooting || insideTrench)
        {
            FootstepsSound.Stop();
            return;
        }

        if(!FootstepsSound.isPlaying)
        {
            FootstepsSound.Play();
        }

    }
}
