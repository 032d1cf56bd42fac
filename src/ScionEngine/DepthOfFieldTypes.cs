/*
 * Depth-of-field settings. One enum picks how the focus is chosen: a manual distance, a manual
 * range, a target transform or a point average. A two-level quality enum sits beside it, and one
 * struct gathers the layer mask, median filter, focus, maximum circle-of-confusion radius,
 * visualization and temporal options.
 */
using UnityEngine;

namespace ScionEngine
{
    public enum DepthFocusMode
    {
        ManualDistance = 0,
        ManualRange = 1,
        TargetTransform = 2,
        PointAverage = 3
    }

    public enum DepthOfFieldSamples
    {
        Normal_25 = 0,
        High_49 = 1
    }

    public struct DepthOfFieldParameters
    {
        public LayerMask depthOfFieldMask;
        public bool useMedianFilter;
        public DepthOfFieldSamples quality;
        public DepthFocusMode depthFocusMode;
        public bool visualizeFocalDistance;
        public float maxCoCRadius;
        public Vector2 pointAveragePosition;
        public float pointAverageRange;
        public bool visualizePointFocus;
        public float depthAdaptionSpeed;
        public float focalDistance;
        public float focalRange;
        public bool useTemporal;
        public float temporalBlend;
        public int temporalSteps;
    }
}
