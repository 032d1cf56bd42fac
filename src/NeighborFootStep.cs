/*
 * Plays the neighbour's footsteps based on his speed field. Above 0 and below 3 it plays two clips
 * 1 second apart, and above 5 it plays them 0.4 seconds apart. The sound flag stays false while a
 * pair is playing, so a new pair never starts over it. A speed of 0, or from 3 to 5, makes no
 * sound.
 */
using UnityEngine;

public class NeighborFootStep : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip foot1, foot2;

    private Neighbor neighbor;

    private bool sound;
    // Start is called before the first frame update
    void Start()
    {
        sound = true;
        neighbor = GetComponent<Neighbor>();
    }

    // Update is called once per frame
    void Update()
    {
        if (neighbor.speed > 0 && neighbor.speed < 3 && sound)
        {
            StartCoroutine(footSoundWALK());
            sound = false;

        }
        else if (neighbor.speed > 5 && sound)
        {
            StartCoroutine(footSoundRUN());
            sound = false;
        }
    }

    System.Collections.IEnumerator footSoundWALK()
    {
        audioSource.PlayOneShot(foot1,1);
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(foot2,1);
        sound = true;

    }
    System.Collections.IEnumerator footSoundRUN()
    {
        audioSource.PlayOneShot(foot1,1);
        yield return new WaitForSeconds(0.4f);
        audioSource.PlayOneShot(foot2,1);
        sound = true;
    }
}
