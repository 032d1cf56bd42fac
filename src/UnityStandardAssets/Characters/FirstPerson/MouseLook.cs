/*
 * Turns look input into rotations for a first-person rig: horizontal input yaws the character and
 * vertical input pitches the camera. Init must run first to capture the starting rotations and set
 * the sensitivity slider's range. LookRotation reads the slider on every call, so moving the
 * slider takes effect at once. Target rotations build up across calls and are applied either
 * directly or smoothed with Slerp.
 */
using UnityEngine;
using UnityEngine.EventSystems; 
using UnityEngine.UI; 
using CnControls;


namespace UnityStandardAssets.Characters.FirstPerson
{
    [System.Serializable]
    public class MouseLook
    {
        public bool smooth;
        public Slider sensivitySlider;

        Quaternion m_CharacterTargetRot;
        Quaternion m_CameraTargetRot;
       
        public float XSensitivity = 5f;
        public float YSensitivity = 5f;
        public bool clampVerticalRotation = true;
        public float MinimumX = -90F;
        public float MaximumX = 90F;
        public float smoothTime = 5f;
        
 

        public void Init(Transform character, Transform camera)
        {
            m_CharacterTargetRot = character.localRotation;
            m_CameraTargetRot = camera.localRotation;
            
            // Range 0.5 to 8 with a default of 5, shared by both axes.
            sensivitySlider.maxValue = 8;
            sensivitySlider.minValue = 0.5f;
            sensivitySlider.value = 5;
            XSensitivity = sensivitySlider.value;
            YSensitivity = sensivitySlider.value;

        }




        public void LookRotation(Transform character, Transform camera)
        {
            XSensitivity = sensivitySlider.value;
            YSensitivity = sensivitySlider.value;

            // Multiplying by deltaTime scales each turn to the length of the frame.
            float yRot = CnInputManager.GetAxis("MX")  * XSensitivity * Time.deltaTime;
            float xRot = CnInputManager.GetAxis("MY")  * YSensitivity * Time.deltaTime;

            m_CharacterTargetRot *= Quaternion.Euler (0f, yRot, 0f);
            m_CameraTargetRot *= Quaternion.Euler (-xRot, 0f, 0f);

            if(clampVerticalRotation)
                m_CameraTargetRot = ClampRotationAroundXAxis (m_CameraTargetRot);

            if(smooth)
            {
                // Each frame closes smoothTime times deltaTime of the remaining gap. For example,
                // 5 × 0.02 closes a tenth of it at 50 frames per second.
                character.localRotation = Quaternion.Slerp (character.localRotation, m_CharacterTargetRot,
                    smoothTime * Time.deltaTime);
                camera.localRotation = Quaternion.Slerp (camera.localRotation, m_CameraTargetRot,
                    smoothTime * Time.deltaTime);
            }
            else
            {
                character.localRotation = m_CharacterTargetRot;
                camera.localRotation = m_CameraTargetRot;
            }
        }
        
       
        
        

        /// <summary>
        /// Dividing by w leaves x as the tangent of half the pitch, so the pitch is 2·atan(x). It
        /// is clamped and turned back into a half-angle tangent. For a 100 degree pitch, x is
        /// tan(50°), about 1.19. The angle then clamps to 90 and x becomes tan(45°), which is 1.
        /// </summary>
        Quaternion ClampRotationAroundXAxis(Quaternion q)
        {
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1.0f;

            float angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan (q.x);

            angleX = Mathf.Clamp (angleX, MinimumX, MaximumX);

            q.x = Mathf.Tan (0.5f * Mathf.Deg2Rad * angleX);

            return q;
        }

       
        

    }
}
