using UnityEngine;

/// <summary>
/// Input based on an EaseInOu curve
/// </summary>
public class SpinInput_Tourbillon : MonoBehaviour
{
    public SpinWheel tourb; // It only gets speed

    private float angularSpeed;

    private Vector3 previousEuler;

    private float rpm;

    public float speed = 2f;
    
    public float maxAngle = 360f;
    
    void Start()
    {
        previousEuler = tourb.transform.eulerAngles; //Saves the euler
    }

    void Update()
    {
        // PingPong gives 0 to 1 and back, each way taking 1/speed seconds. SmoothStep eases the
        // ends, and the result is scaled to maxAngle.
        tourb.transform.rotation = Quaternion.AngleAxis(Mathf.SmoothStep(0, 1, Mathf.PingPong(Time.time * speed, 1)) * maxAngle, Vector3.left);
        
        CalculateRotatingSpeed();

        // rpm holds the degrees changed over the last frame, scaled by speed and 2.
        tourb.SetSpeed(rpm * speed * 2);
    }

    void CalculateRotatingSpeed()
    {
        Vector3 eulerRot = tourb.transform.rotation.eulerAngles; //Gets the euler to euler Rot

        // Per-frame change in X angle, kept non-negative.
        float deltaAngle = Mathf.Abs(eulerRot.x - previousEuler.x); // Since we dont want negative never we have the lenght of the motion

        rpm = deltaAngle;
        previousEuler = eulerRot;
    }

    public void SetSpeed(float s) { speed = s; }
}
