/*
 * A lever the player toggles by looking at it from within 5 units and pressing Interact, which
 * flips its "elec" animation and plays an on or off sound. It only pauses or resumes the train
 * animator once TrainCableController has started the train; before that the lever just switches
 * state.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class TrainControlLever : MonoBehaviour
{
    public FpsRaycast player;

    public bool trainGo;
    FirstPersonController playerController;
    Animator anim;
    public Animator trainAnim;

    public TrainCableController trainCable;

    void Start()
    {
        playerController = FindObjectOfType<FirstPersonController>();
        anim = GetComponent<Animator>();
        // Starts in the on position, so the first press turns power off.
        trainGo = true;
        anim.SetBool("elec", true);
    }

    void Update()
    {
        float distance = Vector3.Distance(transform.position, playerController.transform.position);

        if (distance < 5f)
        {

            // Matching is by object name, so looking at any object with the same name also counts.
            if (player.hit.transform.name == transform.name)
            {
                if (CnControls.CnInputManager.GetButtonDown("Interact"))
                {
                    if (trainGo == true)
                    {
                        trainGo = false;
                        anim.SetBool("elec", false);
                        AudioManager.Instance.PlaySound(AudioManager.Instance.electricityOFF);

                        if (trainCable.train)
                            trainAnim.enabled = false;
                    }

                    else if (trainGo == false)
                    {
                        trainGo = true;
                        anim.SetBool("elec", true);
                        AudioManager.Instance.PlaySound(AudioManager.Instance.electricityON);

                        if (trainCable.train)
                            trainAnim.enabled = true;
                    }

                }
            }
        }
    }
}
