/*
 * Runs the opening cutscene as a fixed 28-second timeline that toggles the image overlay, animated
 * spaceship, sounds and cars, then hands control to the player. A call delayed by one second hides
 * the gameplay canvas and player while the cutscene runs. The "oldgame" preference grows by 15
 * after each full viewing, and once it is above 5 a skip button and the cursor are shown; SkipBTN
 * jumps straight to the end state the timeline reaches.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartCutscenes : MonoBehaviour
{
    public GameObject imageCanvas;
    public GameObject spaceshipForAnim;

    public GameObject GameCar;
    public GameObject animCar;

    public GameObject player;

    //These objects are being switch
    public GameObject gameCanvas;
    public GameObject skipCanvas;

    public GameObject animCam1;
    public GameObject animCam2;

    int oldGame;

    void Start()
    {
        animCam1.SetActive(false);
        animCam2.SetActive(false);

        // A missing key reads as 0, so the skip option is hidden on the first viewing; after one
        // full viewing the value is 15.
        oldGame = PlayerPrefs.GetInt("oldgame");
        StartCoroutine(AnimationNum());
        imageCanvas.SetActive(false);
        spaceshipForAnim.SetActive(false);
        GameCar.SetActive(false);

        Invoke("closer", 1f);
        if (oldGame > 5)
        {
            skipCanvas.SetActive(true);
            CursorManager.Instance.visible = true;
        }
        else { skipCanvas.SetActive(false); }


    }
    void closer()
    {
        gameCanvas.SetActive(false);
        player.SetActive(false);
    }

    /// <summary>
    /// The waits add up to 3+2+10+2+1+1+2+4+3 = 28 seconds before the hand-over.
    /// </summary>
    IEnumerator AnimationNum()
    {
        yield return new WaitForSeconds(3);
        imageCanvas.SetActive(true);

        yield return new WaitForSeconds(2);
        imageCanvas.SetActive(false);

        yield return new WaitForSeconds(10);
        imageCanvas.SetActive(true);

        yield return new WaitForSeconds(2);
        imageCanvas.SetActive(false);

        yield return new WaitForSeconds(1);
        spaceshipForAnim.SetActive(true);

        yield return new WaitForSeconds(1);
        AudioManager.Instance.PlaySound2(AudioManager.Instance.carCrash, 0.35f);

        yield return new WaitForSeconds(2);
        AudioManager.Instance.PlaySound2(AudioManager.Instance.ufoSound, 1f);
      
        yield return new WaitForSeconds(4);
        imageCanvas.SetActive(true);

        yield return new WaitForSeconds(3);
        GameCar.SetActive(true);

        gameObject.SetActive(false);
        imageCanvas.SetActive(false);
        gameCanvas.SetActive(true);
        player.SetActive(true);
        animCar.SetActive(false);
        spaceshipForAnim.SetActive(false);
        PlayerPrefs.SetInt("oldgame", PlayerPrefs.GetInt("oldgame") + 15);
        skipCanvas.SetActive(false);
        CursorManager.Instance.visible = false;

        animCam1.SetActive(false);
        animCam2.SetActive(false);
    }

    public void SkipBTN()
    {
        // Cancelling the pending hide stops a skip pressed in the first second from hiding the
        // player and canvas again.
        CancelInvoke("closer");
        GameCar.SetActive(true);

        // Deactivating this object also stops the running AnimationNum coroutine, so the timeline
        // cannot toggle objects afterwards; unlike a full run, skipping does not add to "oldgame".
        gameObject.SetActive(false);
        imageCanvas.SetActive(false);
        gameCanvas.SetActive(true);
        player.SetActive(true);
        animCar.SetActive(false);
        spaceshipForAnim.SetActive(false);
        skipCanvas.SetActive(false);
        CursorManager.Instance.visible = false;

        animCam1.SetActive(false);
        animCam2.SetActive(false);
    }
}
