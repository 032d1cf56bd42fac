/*
 * Keyboard spin demo: holding the up arrow raises speed and the down arrow lowers it. Update
 * passes speed to every wheel through SetSpeed and turns each wheel by that many degrees about x
 * per frame.
 */
using UnityEngine;

/// <summary>
/// Simple spin demo with acceleration and breaking
/// </summary>
public class SpinInput_Custom : MonoBehaviour
{
    private float speed;

    public SpinWheel[] wheels;

    public float speedLimit = 300; // max speed

    public int accelFactor = 10; // accelation factor

    public int brakeFactor = 40; // break factor

	public void Accelerate()
    {
        // At accelFactor 10, the default limit of 300 is reached after 30 seconds held.
        speed += Time.deltaTime * accelFactor;

        // Clamp speed
        if (speed > speedLimit)
        speed = speedLimit;
    }

    public void Brake()
    {
        speed -= Time.deltaTime * brakeFactor;

        // Clamp speed
        if (speed < 0)
            speed = 0;
    }

    void Update()
    {
        foreach (SpinWheel wheel in wheels)
        {
            wheel.SetSpeed(speed);
            wheel.transform.Rotate(new Vector3(speed, 0f, 0f));
        }

        // Input is read after the wheels are updated, so a change shows next frame; with both keys
        // held, only Accelerate runs.
        if (Input.GetKey(KeyCode.UpArrow))
            Accelerate();
        
        else if (Input.GetKey(KeyCode.DownArrow))
            Brake();
    }

    void OnGUI()
    {
        GUI.color = Color.white;
        GUI.Box(new Rect(20, 100, 150, 24), "Speed: "+speed.ToString("F0"));
    }
}
