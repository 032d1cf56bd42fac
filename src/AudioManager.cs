using UnityEngine;

/// <summary>
/// The game's sound effects, played once on audioSource. Neighbor also plays its looping chase
/// music on audioSource itself.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource audioSource;

    public AudioClip CameraDetect, cameraDown;
    public AudioClip carCrash, ufoSound;
    public AudioClip trainHorn, shortElectiricty, electricityOFF, electricityON;
    public AudioClip bearTrapSound, roboticLaugh, light;
    public AudioClip accessSound, errorSound, valveSound;
    public AudioClip neighborBreath, chaseSound, neighborFallHit, neighborHit;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

    public void PlaySound2(AudioClip clip, float volume)
    {
        audioSource.PlayOneShot(clip, volume);
    }
}
