/*
 * While a pointer is held down on this object, input.Brake is called once every frame until the
 * pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RepeatButton_Brake : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	bool isPressed;
	public SpinInput_Custom input;

	public void OnPointerUp(PointerEventData eventData) {

		isPressed = false;
	}

	public void OnPointerDown(PointerEventData eventData) {

		isPressed = true;
	}

	void Update() {

		if (isPressed) {

			input.Brake();
		}
	}
}
