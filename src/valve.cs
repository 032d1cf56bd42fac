/*
 * A valve the player opens by looking at its collider from under 2 units and pressing Interact;
 * each component handles only the case matching its myValve and sets only that flag.
 */
using UnityEngine;

public class valve : MonoBehaviour
{
    public enum valves
    {
        valve1,
        valve2,
        valve3,
    }

    public valves myValve;

    FpsRaycast pRay;
    public bool sound;

    [HideInInspector]
    public bool valveBool1;
    [HideInInspector]
    public bool valveBool2;
    [HideInInspector]
    public bool valveBool3;
    public Animator anim;

    void Start()
    {
        sound = false;
        anim = GetComponent<Animator>();
        pRay = FindObjectOfType<FpsRaycast>();    
    }

    void Update()
    {
        // The hit collider must be named "valve", "valve2" or "valve3" for the three kinds; once
        // set, a flag stays true here, and later presses replay the animation trigger.
        if (CnControls.CnInputManager.GetButtonDown("Interact") && pRay.hit.collider.name == "valve" && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2f && myValve == valves.valve1)
        {
            valveBool1 = true;
            anim.SetTrigger("open");
            SoundCall();
        }

        if (CnControls.CnInputManager.GetButtonDown("Interact") &&  pRay.hit.collider.name == "valve2" && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2f && myValve == valves.valve2)
        {
            valveBool2 = true;
            anim.SetTrigger("open2");
            SoundCall();
        }

        if (CnControls.CnInputManager.GetButtonDown("Interact") &&  pRay.hit.collider.name == "valve3" && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2f && myValve == valves.valve3)
        {
            valveBool3 = true;
            anim.SetTrigger("open3");
            SoundCall();
        }

    }

    void SoundCall()
    {
        // sound makes the valve sound play only the first time each component is opened.
        if (sound == false)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.valveSound);
            sound = true;
        }
    }
}
