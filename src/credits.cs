/*
 * Draws an immediate-mode GUI each frame with link buttons that open web pages and three sliders.
 * It then copies each slider value into the DynRot rotation of the LightShaftGenerator on the
 * window transform, and the public fields keep the slider values between frames.
 */
using UnityEngine;

[System.Serializable]
public class credits : MonoBehaviour
{
	public float sliderx;
	public float slidery;
	public float sliderz;
	/// <summary>
	/// Must be assigned and carry a LightShaftGenerator, or every OnGUI call fails at the writes
	/// below.
	/// </summary>
	public Transform window;
	void OnGUI ()
	{
	    if (GUILayout.Button ("Models created by ALEX SAMPLEMAKER"))
	        Application.OpenURL("http://model-portfolio.example/portfolio");
	    if (GUILayout.Button ("Lorberix LightShafts developer"))
	        Application.OpenURL("http://studio-blog.example/p/what-is-the-studio.html");
	    if (GUILayout.Button ("Buy Lorberix LightShafts"))
	        Application.OpenURL("https://www.assetstore.unity3d.com/#/content/13196");
	    if (GUILayout.Button ("Lorberix LightShafts forum page"))
	        Application.OpenURL("http://forum.unity3d.com/threads/214905-Light-shaft-system");
		GUILayout.Label("Window shaft's x axis rotation speed");
		// Each slider spans -3 to 3 at a fixed absolute rect, stacked 25 pixels apart.
		sliderx = GUI.HorizontalSlider(new Rect (0, 120, 200, 30), sliderx, -3f, 3f);
		GUILayout.Label("Window shaft's y axis rotation speed");
		slidery = GUI.HorizontalSlider(new Rect (0, 145, 200, 30), slidery, -3f, 3f);
		GUILayout.Label("Window shaft's z axis rotation speed");
		sliderz = GUI.HorizontalSlider(new Rect (0, 170, 200, 30), sliderz, -3f, 3f);
		window.GetComponent<LightShaftGenerator>().DynRot.z = sliderz;
		window.GetComponent<LightShaftGenerator>().DynRot.y = slidery;
		window.GetComponent<LightShaftGenerator>().DynRot.x = sliderx;
	}
}
