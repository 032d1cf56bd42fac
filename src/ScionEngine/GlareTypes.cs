/*
 * Plain data for glare effects: bloom-style intensity and downsampling values, lens dirt weights
 * for bloom and lens flare, and lens flare settings for ghosts, halo, a star texture, a lens color
 * texture and blur. Two enums choose the blur and ghost sample levels.
 */
using UnityEngine;

namespace ScionEngine
{
    public struct GlareParameters
    {
        public float intensity;
        public float brightness;
        public float distanceMultiplier;
        public float bloomNormalizationTerm;
        public int downsamples;
    }

    public struct LensDirtParameters
    {
        public float bloomEffect;
        public float bloomBrightness;
        public float lensFlareEffect;
        public float lensFlareBrightness;
    }

    public enum LensFlareBlurSamples
    {
        Off = 0,
        x4 = 1,
        x8 = 2
    }

    public enum LensFlareGhostSamples
    {
        /// <summary>
        /// Values run from 4 to 8 and do not match the count in each name, so casts and saved
        /// integers must use these numbers.
        /// </summary>
        x2 = 4,
        x3 = 5,
        x5 = 6,
        x7 = 7,
        x9 = 8
    }

    public struct LensFlareParameters
    {
        public LensFlareGhostSamples ghostSamples;
        public float ghostIntensity;
        public float ghostDispersal;
        public float ghostDistortion;
        public float ghostEdgeFade;
        public float haloIntensity;
        public float haloWidth;
        public float haloDistortion;
        public float starUVScale;
        public Texture2D starTexture;
        public Texture2D lensColorTexture;
        public LensFlareBlurSamples blurSamples;
        public float blurStrength;
        public int downsamples;
    }
}
