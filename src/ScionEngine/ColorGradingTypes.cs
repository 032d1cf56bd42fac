/*
 * Data types for color grading and finishing effects. They include an enum with three
 * compatibility targets and a grading mode that is off, on or blending. A struct holds two grading
 * textures with a blend factor, and another holds grain, vignette, chromatic aberration and white
 * point settings.
 */
using UnityEngine;

namespace ScionEngine
{
    public enum ColorGradingCompatibility
    {
        Unity = 0,
        Chromatica = 1,
        Amplify = 2
    }

    public enum ColorGradingMode
    {
        Off = 0,
        On = 1,
        Blend = 2
    }

    public struct ColorGradingParameters
    {
        public ColorGradingMode colorGradingMode;
        public Texture2D colorGradingTex1;
        public Texture2D colorGradingTex2;
        public float colorGradingBlendFactor;
    }

    public struct CommonPostProcess
    {
        public float grainIntensity;
        public float vignetteIntensity;
        public float vignetteScale;
        public Color vignetteColor;
        public bool chromaticAberration;
        public float chromaticAberrationDistortion;
        public float chromaticAberrationIntensity;
        public float whitePoint;
    }
}
