/*
 * Plain data types for a camera model: a mode enum, a struct of exposure, lens and projection
 * settings that includes the previous view-projection matrix, a struct that holds the tangent of
 * half the field of view, and a tonemapping mode enum.
 */
using UnityEngine;

namespace ScionEngine
{
    public enum CameraMode
    {
        Off = 0,
        Manual = 1,
        AutoPriority = 2,
        /// <summary>
        /// AperturePriority is 4 rather than 3, so stored or cast integers must keep that gap.
        /// </summary>
        AperturePriority = 4
    }

    public struct CameraParameters
    {
        public CameraMode cameraMode;
        public float focalLength;
        public float apertureDiameter;
        public float fNumber;
        public float ISO;
        public float shutterSpeed;
        public Vector2 minMaxExposure;
        public float exposureCompensation;
        public float fieldOfView;
        public float adaptionSpeed;
        public float aspect;
        public float nearPlane;
        public float farPlane;
        public Matrix4x4 previousViewProjection;
    }

    public struct PreCalcValues
    {
        public float tanHalfFoV;
    }

    public enum TonemappingMode
    {
        Reinhard = 0,
        LumaReinhard = 1,
        Filmic = 2,
        Photographic = 3
    }
}
