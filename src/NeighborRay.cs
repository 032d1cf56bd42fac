/*
 * Casts a ray 1.3 units forward each frame. When it hits a collider tagged Door, it calls
 * NeighborDoorOpen on the DoorStandard of that collider's parent, unless that door's Lockeded flag
 * is set.
 */
using UnityEngine;

public class NeighborRay : MonoBehaviour
{
    RaycastHit hit;
    DoorStandard myDoor;
    
    void Start()
    {
        
    }

    void Update()
    {
        Ray ray = new Ray(transform.position,transform.forward);
        if (Physics.Raycast(transform.position, transform.forward,out hit,1.3f))
        {
            Debug.DrawLine(ray.origin,hit.point,Color.green);
            if (hit.transform.tag == "Door")
            {
                myDoor = hit.transform.parent.GetComponent<DoorStandard>();
                if (!myDoor.Lockeded)
                {
                    myDoor.NeighborDoorOpen();
                }
            }
        }
    }
}
