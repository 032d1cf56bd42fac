/*
 * Lets UI buttons recolour every wheel of a SpinEffect and tracks whether the shown colour has
 * been saved. Start takes the first wheel's rim colour as both current and saved, and each colour
 * button calls SetColor, which writes that colour to the rim, rim centre and spokes of all wheels.
 * Update shows saveWarning while the two colours differ and locks every button while any wheel
 * spins. Save has effect.GenerateTextures run and then records the rim colour as saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColor : MonoBehaviour {

	public Button red, blue, yellow, white, gray, save;
	public GameObject saveWarning;

	Color currentColor, savedColor;

	public SpinEffect effect;

	void Start() {

		currentColor = effect.wheels[0].rim.material.GetColor("_Color");
		savedColor = effect.wheels[0].rim.material.GetColor("_Color");

		red.onClick.AddListener( ()=> { SetColor(Color.red); });
		blue.onClick.AddListener( ()=> { SetColor(Color.blue); });
		yellow.onClick.AddListener( ()=> { SetColor(Color.yellow); });
		white.onClick.AddListener( ()=> { SetColor(Color.white); });
		gray.onClick.AddListener( ()=> { SetColor(new Color32(50, 50, 50, 255)); });
		save.onClick.AddListener( ()=> { Save(); });
	}

	void Update() {

		// Only red, green and blue are compared, so a difference in alpha alone never raises the
		// warning.
		bool changesSaved = currentColor.r == savedColor.r && currentColor.g == savedColor.g && currentColor.b == savedColor.b;
		saveWarning.SetActive(!changesSaved);

		if (! WheelsMoving()) {

			red.interactable = true;
			blue.interactable = true;
			yellow.interactable = true;
			white.interactable = true;
			gray.interactable = true;
			save.interactable = true;

		} else {

			red.interactable = false;
			blue.interactable = false;
			yellow.interactable = false;
			white.interactable = false;
			gray.interactable = false;
			save.interactable = false;
		}
	}

	void SetColor(Color c) {

		currentColor = c;

		foreach (SpinWheel wheel in effect.wheels) {

			if (wheel.rimCenter) {

				wheel.rimCenter.material.SetColor("_Color", c);
			}

			wheel.rim.material.SetColor("_Color", c);

			// The spokes material is looked up through effect.GetMaterial by the name of
			// effect.matSpokes.
			Material mat = effect.GetMaterial( wheel.spokes, effect.matSpokes.name );
			mat.SetColor("_Color", c);
		}
	}

	bool WheelsMoving() {

		int wheelsMoving = 0;

		foreach( SpinWheel wheel in effect.wheels ) {

			// Only a positive speed counts as moving, so a zero or negative speed leaves the
			// buttons usable.
			if (wheel.speed > 0) {
				wheelsMoving++;
			}
		}

		if (wheelsMoving > 0) {
			return true;
		} else {
			return false;
		}
	}

	void Save() {

		effect.GenerateTextures();

		savedColor = effect.wheels[0].rim.material.GetColor("_Color");
	}
}
