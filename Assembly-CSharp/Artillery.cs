/*
 * Plays its sound at the effects volume when it starts, damages ground units of either side that
 * it overlaps, and leaves a crater when it is destroyed.
 */
using UnityEngine;

public class Artillery : MonoBehaviour
{

    public int damage = 2000;
    public GameObject artilleryCrater; // Artillery crater in the ground
    public Transform artilleryCraterSpawnPoint;

    void Start()
    {
        AudioSource s = GetComponent<AudioSource>();
        s.volume = Options.SfxLevel;
        s.Play();
    }

    // Destroy enemy gameobjects and own gameobjects
    void OnTriggerStay2D(Collider2D collision)
    {
        // Flying objects are skipped, and enemy and player units take the same damage. This runs
        // on every physics step the overlap lasts, so reduceHealth grows each step.
        if ((collision.gameObject.tag == "Enemy") && collision.gameObject.GetComponent<Flying>() == null)
        {
            if (collision.gameObject.GetComponent<Health>() != null)
            {
                collision.gameObject.GetComponent<Health>().reduceHealth += damage;
            }
        }
        else if ((collision.gameObject.tag == "Player") && collision.gameObject.GetComponent<Flying>() == null)
        {
            if (collision.gameObject.GetComponent<Health>() != null)
            {
                collision.gameObject.GetComponent<Health>().reduceHealth += damage;
            }
        }
    }

    // Instantiate an artillery crater in the ground
    void OnDestroy()
    {
        // Placed at the spawn point with no rotation.
        GameObject crater = Instantiate(artilleryCrater, artilleryCraterSpawnPoint.transform.position, Quaternion.identity);
    }

}
