using CnControls;
using UnityEngine;

/// <summary>
/// A throwable object. Looked at within 3 units, Interact picks it up and it is carried in front of
/// the camera. Holding Throw builds the force, about 1000 a second; letting go throws it along the
/// view. movingObj holds the carried object's name until the frame after the throw, so other
/// scripts on the object can still see the release.
/// </summary>
public class Obj : MonoBehaviour
{
    public string movingObj;
    public float throwForceSAVED;
    public bool throwded;

    FpsRaycast pRay;
    bool carried;

    void Start()
    {
        pRay = FindObjectOfType<FpsRaycast>();
    }

    void Update()
    {
        Transform cam = Camera.main.transform;

        if (!carried)
        {
            movingObj = "";
            if (CnInputManager.GetButtonDown("Interact") && pRay.hit.transform == transform && pRay.hit.distance < 3f)
            {
                carried = true;
                throwded = false;
                throwForceSAVED = 0;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                movingObj = transform.name;
            }
            return;
        }

        if (CnInputManager.GetButton("Throw"))
        {
            throwForceSAVED += 1000 * Time.deltaTime;
        }

        if (CnInputManager.GetButtonUp("Throw"))
        {
            carried = false;
            throwded = true;
            GetComponent<Rigidbody>().AddForce(cam.forward * throwForceSAVED);
            return;
        }

        transform.position = cam.position + cam.forward * 1.5f;
    }
}
