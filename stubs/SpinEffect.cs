// Replacement for the wheel blur renderer asset (SpinEffect): it holds the wheels and materials and draws nothing.
using System.Linq;
using UnityEngine;

public class SpinEffect : MonoBehaviour
{
    public SpinWheel[] wheels;

    public Material matRim, matSpokes, matSpokesSpin, matTyre, matTread, matBrakeDisk;

    public bool standardShader;

    public TextAsset loadConfig;

    /// <summary>The renderer's own material of that name.</summary>
    public Material GetMaterial(Renderer renderer, string name) => renderer.materials.FirstOrDefault(m => m.name == name);

    public void GenerateTextures() { }

    public void LoadCofig() { }

    public void Start() { }
}
