using UnityEngine;

/// <summary>
/// Input using a Rigidbody and its velocity, also using up and down arrow keys
/// </summary>
public class SpinInput_Propeller : MonoBehaviour
{
    private float speed;

    private Rigidbody rb; // RIGIDBODY FOR MANIPULATE SPIN

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Lifts the physics engine's default angular velocity cap so the spin can keep growing.
        rb.maxAngularVelocity = Mathf.Infinity;
    }

    public void Accelerate()
    {
        speed += Time.deltaTime * 100f;

        ApplySpeed();
    }

    public void Brake()
    {
        speed -= Time.deltaTime * 150f;

        // Clamp speed
        if (speed < 0)
            speed = 0;

        ApplySpeed();
    }

    public void ApplySpeed()
    {
        // Reports the body's measured X angular velocity, not the speed field.
        GetComponent<SpinWheel>().SetSpeed(rb.angularVelocity.x); // It gets the speed in x of RIGIDOBODY
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            Accelerate();
        
        else if (Input.GetKey(KeyCode.DownArrow))
            Brake();

        // Overwrites angular velocity every frame, so the speed field is the only source of spin.
        rb.angularVelocity = new Vector3(speed, 0f, 0f);
    }

    void OnGUI()
    {
        GUI.color = Color.white;
        GUI.Box(new Rect(20, 100, 150, 24), "velocity: " + rb.angularVelocity.x.ToString("F0"));
    }
}
