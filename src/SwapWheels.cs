/*
 * Replaces the wheel model under each parent with a chosen prefab and rewires SpinEffect and
 * SpinInput_Custom to the new renderers. Swap disables both components, copies the chosen entry's
 * materials into the effect, rebuilds each wheel and re-enables input. The effect stays off until
 * ApplyChanges loads the config and restarts it. An on-screen list of buttons calls Swap without
 * applying, and MoveUp and MoveDown reorder that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapWheels : MonoBehaviour {

	public SpinEffect effect;
	public SpinInput_Custom input;

	public Transform[] parents;

	public List<SwapWheel> wheels;

	[System.Serializable]
	public class SwapWheel {


		public string name;
		public GameObject wheel;

		public TextAsset config;

		public bool blurRim, blurTyre, blurTread, blurBrakeDisk;

		public Material matRim, matSpokes, matSpokesSpin, matTyre, matTread, matBrakeDisk;

		[HideInInspector]
		public bool show;

		public SwapWheel(string name) {

			this.name = name;
		}
	}	

	public void Swap(int index, bool applyChanges) {

		effect.enabled = false;
		input.enabled = false;

		effect.matRim = wheels[index].matRim;
		effect.matSpokes = wheels[index].matSpokes;
		effect.matSpokesSpin = wheels[index].matSpokesSpin;
		effect.matTyre = wheels[index].matTyre;
		effect.matTread = wheels[index].matTread;
		effect.matBrakeDisk = wheels[index].matBrakeDisk;

		int i = 0;

		foreach (Transform parent in parents) {

			// The replacement is renamed "Wheel" below, so this lookup finds it again on the next
			// swap.
			Transform oldWheel = parent.Find("Wheel");

			GameObject wheelObj = (GameObject)Instantiate(wheels[index].wheel);
			wheelObj.name = "Wheel";

			Transform trans = wheelObj.transform;
			trans.parent = parent;
			trans.localPosition = oldWheel.localPosition;
			trans.localRotation = oldWheel.localRotation;
			trans.localScale = oldWheel.localScale;

			// Materials on the old wheel's direct children are destroyed before the wheel itself.
			foreach(Transform t in oldWheel) {
				foreach(Material m in t.GetComponent<Renderer>().materials) {
					Destroy(m);
				}
			}

			Destroy(oldWheel.gameObject);

			SpinWheel wheel = wheelObj.AddComponent<SpinWheel>();

			Transform child = trans.Find("Rim");
			if(child != null)
				wheel.rim = child.GetComponent<Renderer>();


			// Tyre and brake disk renderers are assigned only when their blur flag is set;
			// otherwise those fields stay unset.
			if (wheels[index].blurTyre) {

				child = trans.Find("Tyre");
				if(child != null)
					wheel.tyre = child.GetComponent<Renderer>();
			}

			if (wheels[index].blurBrakeDisk) {

				child = trans.Find("BrakeDisk");
				if(child != null)
					wheel.brakeDisk = child.GetComponent<Renderer>();
			}

			child = trans.Find("Spokes");
			if(child != null)
				wheel.spokes = child.GetComponent<Renderer>();

			child = trans.Find("SpokesSpin");
			if(child != null)
				wheel.spokesSpin = child.GetComponent<Renderer>();

			// Here child is the SpokesSpin object: with the standard shader its shared material is
			// made fully transparent, otherwise the object is hidden.
			if (child != null && effect.standardShader) {

				Color c = child.GetComponent<Renderer>().sharedMaterial.color;
				c = new Color(c.r, c.g, c.b, 0);
				child.GetComponent<Renderer>().sharedMaterial.color = c;

			} else if (child != null) {

				child.gameObject.SetActive(false);
			}


			child = trans.Find("RimCenter");
			if(child != null)
				wheel.rimCenter = child.GetComponent<Renderer>();

			if (child != null && effect.standardShader) {

				child.gameObject.SetActive(false);

			} else if (child != null) {

				child.gameObject.SetActive(false);
			}

			// Slots follow the order of parents, so both wheels arrays need at least as many
			// entries as there are parents.
			input.wheels[i] = wheel;
			effect.wheels[i] = wheel;

			i++;
		}


		effect.loadConfig = wheels[index].config;

		input.enabled = true;

		if (applyChanges) {

			ApplyChanges();
		}
	}

	public void ApplyChanges() {

		effect.LoadCofig();

		effect.enabled = true;
		effect.Start();
	}

	void OnGUI() {

		GUI.color = Color.white;

		for(int i=0; i < wheels.Count; i++) {

			// Buttons stack downward from y = 400 in 30-pixel steps, so the third entry sits at y
			// = 460.
			if (GUI.Button( new Rect(20, 400 + (i*30), 150, 24), wheels[i].wheel.name)) {

				Swap(i, false);
			}
		}
	}

	public void MoveUp(SwapWheel w) {

		// Swaps w with its neighbour above it; at index 0 nothing changes.
		int toIndex = wheels.IndexOf(w) - 1;
		int fromIndex = wheels.IndexOf(w);

		if (toIndex < 0) {

			return;
		}

		SwapWheel f = wheels[toIndex];
		wheels[toIndex] = wheels[fromIndex];
		wheels[fromIndex] = f;
	}

	public void MoveDown(SwapWheel w) {

		int toIndex = wheels.IndexOf(w) + 1;
		int fromIndex = wheels.IndexOf(w);

		if (toIndex >= wheels.Count) {

			return;
		}

		SwapWheel f = wheels[toIndex];
		wheels[toIndex] = wheels[fromIndex];
		wheels[fromIndex] = f;
	}
}
