/*
 * Mirrors ValveController.valveAccess every frame and keeps exactly one message active: the access
 * message when all valves are open, the error message while any is closed.
 */
using UnityEngine;

public class WaterLevelInfo : MonoBehaviour
{
    ValveController valveController;

    public GameObject errorMessage;
    public GameObject accesMessage;

    void Start()
    {
        valveController = FindObjectOfType<ValveController>();
    }

    void Update()
    {
        if (valveController.valveAccess)
        {
            accesMessage.SetActive(true);
            errorMessage.SetActive(false);
        }
        else
        {
            accesMessage.SetActive(false);
            errorMessage.SetActive(true);
        }
    }
}
