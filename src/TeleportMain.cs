using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TeleportMain : MonoBehaviour
{
    //burda main sahnesine yolladığımızda kullanıcak kameralar
    public GameObject animCamera;

    //Fake neighbor objects
    public GameObject DarkNeighbor;

    //Spaceship
    public GameObject spaceShip;

    //Player canvas and prefab
    public GameObject myCanvas;
    public GameObject player;

    //sounds
    AudioSource mySource;
    public AudioClip shipCome;
    public AudioClip neighborDownSpaceShip;
    public AudioClip spaceshipPass;
    public AudioClip tension;

    /// <summary>
    /// The cutscene objects start hidden and are only switched on when the player enters the
    /// trigger.
    /// </summary>
    void Start()
    {
        // The sound cues need an AudioSource on this same object.
        mySource = GetComponent<AudioSource>();

        //Anim kamera
        animCamera.SetActive(false);

        //Kameralar. neigborlar. Spaceship ve yani kısacası bu objeler transition olmak için kruldu
        DarkNeighbor.SetActive(false);
        spaceShip.SetActive(false);
    }    

    void OnTriggerEnter(Collider col)
    {
        //Burda if koyduk çünkü kodun başlamasını bekliyoruz ilk olarak playerin
        if (col.gameObject.tag == "Player")
        {
            
            // The scene loads 13.7 s after entry, which leaves room for the sound sequence (3.4 +
            // 2.5 + 0.2 = 6.1 s) to finish first.
            StartCoroutine(startScene());

            //Player objesi kapatılıyoo ve dark ground sistemide açılıyor diğer sahnede kullanmak için
            player.SetActive(false);
            animCamera.SetActive(true);
            myCanvas.SetActive(false);
            DarkNeighbor.SetActive(true);
            spaceShip.SetActive(true);

            mySource.PlayOneShot(shipCome, 1f);
            StartCoroutine(SoundManager());
        }
    }

    IEnumerator startScene()
    {
        yield return new WaitForSeconds(13.7f);
        //Burda ise main sahnesine yolluyoruz
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Cue times are counted from the trigger: neighbor at 3.4 s, ship pass at 5.9 s, tension at
    /// 6.1 s.
    /// </summary>
    IEnumerator SoundManager()
    {
        yield return new WaitForSeconds(3.4f);
        mySource.PlayOneShot(neighborDownSpaceShip, 1f);
        yield return new WaitForSeconds(2.5f);
        mySource.PlayOneShot(spaceshipPass, 1f);
        yield return new WaitForSeconds(0.2f);
        mySource.PlayOneShot(tension, 1f);

    }
}
