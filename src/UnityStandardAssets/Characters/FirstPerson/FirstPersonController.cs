using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// The player's control: looks with MouseLook and walks with the Horizontal and Vertical axes.
    /// A working trap holds the player in place until stuckFalser; looking still works. Disabled,
    /// the player has no control.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public MouseLook mouseLook = new MouseLook();
        public float walkSpeed = 5f;

        CharacterController controller;
        Transform cam;
        bool stuck;

        void Start()
        {
            controller = GetComponent<CharacterController>();
            cam = Camera.main.transform;
            mouseLook.Init(transform, cam);
        }

        void Update()
        {
            mouseLook.LookRotation(transform, cam);

            if (stuck)
                return;

            Vector3 move = transform.forward * CnInputManager.GetAxis("Vertical") + transform.right * CnInputManager.GetAxis("Horizontal");
            controller.Move(move * walkSpeed * Time.deltaTime);
        }

        void OnTriggerEnter(Collider col)
        {
            Trap trap = col.GetComponent<Trap>();
            if (trap != null && trap.work)
            {
                stuck = true;
            }
        }

        public void stuckFalser()
        {
            stuck = false;
        }
    }
}
