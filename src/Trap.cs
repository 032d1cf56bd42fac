/*
 * A bear trap that holds the player on contact and shows a prompt until Jump is pressed five
 * times. Any Obj hitting it snaps it shut and clears work. While work is false, its solid
 * collider, a Rigidbody and Obj are switched on so it can be carried. Releasing a quick, weak
 * throw re-arms it at the player's feet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Trap : MonoBehaviour
{
    int stuckPoint;
    Animator anim;

    public bool stuck;
    public bool neighborStuck;
    public GameObject pressSpaceInfo;

    FirstPersonController fpsController;

    [HideInInspector]
    public bool work;

    BoxCollider[] boxCols;
    BoxCollider boxCol;
    Obj myObj;
    [HideInInspector]
    public float neighborTrapDistance;

    float timer;
    void Start()
    {
        boxCols = GetComponents<BoxCollider>();
        myObj = GetComponent<Obj>();
        work = true;

        // The last non-trigger BoxCollider found becomes the solid body; trigger colliders stay as
        // the catch zone.
        foreach (BoxCollider col in boxCols)
        {
            if (!col.isTrigger)
                boxCol = col;
        }

        fpsController = FindObjectOfType<FirstPersonController>();

        stuck = false;
        anim = GetComponent<Animator>();
        pressSpaceInfo = GameObject.FindGameObjectWithTag("pressImage");
        pressSpaceInfo.GetComponent<Image>().enabled = false;

        // While armed, only the trigger is active and the trap cannot be picked up.
        boxCol.enabled = false;
        myObj.enabled = false;

        neighborStuck = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Neighbor")
        {
            print("NEİGHBORA DOKUNTDUDMNMDMD");
        }

        if (col.tag == "Player" && stuck == false && work)
        {
            stuck = true;
            anim.SetBool("open", false);
            pressSpaceInfo.GetComponent<Image>().enabled = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.bearTrapSound);
        }

        if (col.transform.GetComponent<Obj>() != null && work)
        {
            anim.SetBool("open", false);
            AudioManager.Instance.PlaySound(AudioManager.Instance.bearTrapSound);
            work = false;
        }
    }

    void Update()
    {
        // Looks up the object tagged "Neighbor" every frame and keeps its distance in a public
        // field.
        neighborTrapDistance = Vector3.Distance(GameObject.FindWithTag("Neighbor").transform.position, transform.position);

        if (work == false)
        {
            boxCol.enabled = true;
            if (GetComponent<Rigidbody>() == null)
                gameObject.AddComponent<Rigidbody>();
            myObj.enabled = true;
        }

        if (stuck == true && CnControls.CnInputManager.GetButtonDown("Jump"))
        {
            // The count is capped at 5 and releases at 5, so presses 1 to 4 only count, the fifth
            // opens the trap, and the count resets to 0.
            if (stuckPoint < 5)
            {
                stuckPoint++;
            }
            if (stuckPoint > 4)
            {
                pressSpaceInfo.GetComponent<Image>().enabled = false;
                anim.SetBool("open", true);
                stuck = false;
                fpsController.stuckFalser();
                stuckPoint = 0;
            }
        }

        if (neighborStuck == true)
        {
            anim.SetBool("open", false);
            AudioManager.Instance.PlaySound(AudioManager.Instance.bearTrapSound);
            neighborStuck = false;
            // neighborStuck is a one-shot request: it is cleared in the same frame, and the
            // delayed call clears it again after 5 seconds.
            Invoke("FALSENEIGHBORSTUCK", 5f);
        }

        if (myObj.movingObj == transform.name)
        {
            if (CnControls.CnInputManager.GetButtonDown("Throw"))
            {
                timer += Time.deltaTime;
            }

            // Re-arming needs a release with saved force under 100 and timer under 1; timer only
            // grows by one frame's delta, on the press frame.
            if (CnControls.CnInputManager.GetButtonUp("Throw") && myObj.throwForceSAVED < 100f && timer < 1f)
            {
                work = true;
                timer = 0;
                transform.position = GameObject.Find("playerlegpoint").transform.position;
                transform.rotation = Quaternion.identity;
                Destroy(gameObject.GetComponent<Rigidbody>());
                anim.SetBool("open", true);
                // After 1.1 seconds the solid collider and Obj are turned off again, returning the
                // trap to its armed, non-carryable state.
                Invoke("DestroyTransformOBJ", 1.1f);
            }
        }

    }

    void DestroyTransformOBJ()
    {
        boxCol.enabled = false;
        myObj.enabled = false;
    }

    void FALSENEIGHBORSTUCK()
    {
        neighborStuck = false;
    }

    public void RemovedAllTrap()
    {
        pressSpaceInfo.GetComponent<Image>().enabled = false;
        anim.SetBool("open", true);
        stuck = false;
        fpsController.stuckFalser();
        stuckPoint = 0;
    }

}
