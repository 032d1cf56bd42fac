using UnityEngine;

public class Whell : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about X at 2000 degrees per second, with no input.
        transform.Rotate(Time.deltaTime*2000, 0, 0);
    }
}
