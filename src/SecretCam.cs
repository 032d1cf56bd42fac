/*
 * Plays a detection sound and camera animation when the player enters the trigger while power is
 * on and the camera still works, then allows another detection 4 seconds later.
 */
using UnityEngine;

public class SecretCam : MonoBehaviour
{
    [HideInInspector]
    public bool work;
    public bool SeePlayer;

    void Start()
    {
        SeePlayer = false;
        work = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && SeePlayer == false && Electricity.Instance.electricity && work)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.CameraDetect);
            GetComponent<Animator>().SetTrigger("cam");
            Invoke("SeePlayerFalser", 4f);
            SeePlayer = true;
        }
    }

    void SeePlayerFalser()
    {
        SeePlayer = false;
    }

}
