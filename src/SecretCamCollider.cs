/*
 * A child collider that, when struck by any object carrying Obj, permanently disables its parent
 * camera, tips itself down 90 degrees and plays a sound.
 */
using UnityEngine;

public class SecretCamCollider : MonoBehaviour
{
    SecretCam myCam;

    void Start()
    {
       myCam = transform.parent.GetComponent<SecretCam>();
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.GetComponent<Obj>() != null && myCam.work)
        {
            myCam.work = false;
            transform.Rotate(-90, 0, 0);
            AudioManager.Instance.PlaySound(AudioManager.Instance.cameraDown);

        }
    }
}
