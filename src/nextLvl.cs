/*
 * Loads the scene named by lvl whenever any collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class nextLvl : MonoBehaviour {
	public void OnTriggerEnter(Collider coll)
	{
		Application.LoadLevel(lvl);
	}
	public string lvl;
}
