/*
 * When the player enters the trigger, it freezes the first-person controller, switches to the
 * animation camera, hides the canvas and plays a timed sequence. The pillar camera shows for 2
 * seconds and then the robot appears; its laugh plays 1.3 seconds later, and the lightning spray
 * and sound follow 3 seconds after that. The "spaceship" scene loads 2 seconds later, 8.3 seconds
 * after entry, and the steps that follow restore the cameras, objects, canvas and controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class UfoManager : MonoBehaviour
{
    public GameObject myCanvas; 
    public GameObject myCam;
    public GameObject animCam;
    public GameObject myRobot;
    public GameObject cameraSpillar;
    public GameObject LightningSpray;

    public FirstPersonController player;

    int achievement03;

    void Start()
    {
        // Replaces any inspector value with the first FirstPersonController found in the scene.
        player = FindObjectOfType<FirstPersonController>();
        animCam.SetActive(false);
        myRobot.SetActive(false);
        cameraSpillar.SetActive(false);
        LightningSpray.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            player.enabled = false;
            myCam.SetActive(false);
            myCanvas.SetActive(false);
            animCam.SetActive(true);
            StartCoroutine(GOANIM());
        }
    }

    IEnumerator GOANIM()
    {
        cameraSpillar.SetActive(true);
        
        yield return new WaitForSeconds(2f);
        cameraSpillar.SetActive(false);
        myRobot.SetActive(true);

        yield return new WaitForSeconds(1.3f);
        AudioManager.Instance.PlaySound(AudioManager.Instance.roboticLaugh);

        yield return new WaitForSeconds(3f);
        LightningSpray.SetActive(true);
        AudioManager.Instance.PlaySound(AudioManager.Instance.light);

        yield return new WaitForSeconds(2f);
        //animde belli bir süre bekleme ardından spaceship e transaction olma
        SceneManager.LoadScene("spaceship");

        yield return new WaitForSeconds(3f);

        myCam.SetActive(true);
        animCam.SetActive(false);
        myRobot.SetActive(false);
        cameraSpillar.SetActive(false);
        LightningSpray.SetActive(false);

        yield return new WaitForSeconds(2f);

        myCanvas.SetActive(true);
        player.enabled = true;

    }
}
