/*
 * A button that opens the yellow door when the player, within 4 units and looking at it, presses
 * Interact while all three valves are open; otherwise it plays an error sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class YellowKeyOpenBTN : MonoBehaviour
{
    public FpsRaycast player;

    private ValveController valve;
    public DoorStandard yellowDoor;

    void Start()
    {
        valve = FindObjectOfType<ValveController>();
    }

    void Update()
    {
        float distance = Vector3.Distance(transform.position, player.transform.position);

        if (distance < 4f && player.hit.transform.name == transform.name && CnControls.CnInputManager.GetButtonDown("Interact"))
        {
            if (valve.valveAccess)
            {
                // Pressing again after the door is open sets the same flag again and replays the
                // access sound.
                yellowDoor.GetComponent<Animator>().SetBool("openDoor", true);
                AudioManager.Instance.PlaySound(AudioManager.Instance.accessSound);
            }
            else
                AudioManager.Instance.PlaySound(AudioManager.Instance.errorSound);
        }
    }
}
