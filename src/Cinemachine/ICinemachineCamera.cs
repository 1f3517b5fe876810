using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// Interface for Cinemachine Virtual Camera.
    /// Contains the API that a CinemachineBrain expects for managing a 
    /// Virtual Camera.
    /// 
    /// Can be used to add Cinemachine capabilities to other, non-virtual cameras
    /// (which would act like a Virtual Camera with a fixed setup).
    /// </summary>
    public interface ICinemachineCamera
    {
        /// <summary>
        /// The name of the camera.  This is a wrapper around the GameObject name.
        /// Setting the GameObject name has more overhead.
        /// </summary>
        string Name { get; }

        /// <summary>General purpose description field for the Inspector</summary>
        string Description { get; }
        
        /// <summary>The priority of this camera:  higher numbers are stronger.</summary>
        int Priority { get; set; }

        /// <summary>What this camera wants to look at.
        /// May be ignored by some algorithms</summary>
        Transform LookAt { get; set; }

        /// <summary>What this camera wants to move with.
        /// May be ignored by some algorithms</summary>
        Transform Follow { get; set; }

        /// <summary>
        /// The GameObject associated with this virtual camera.
        /// </summary>
        GameObject VirtualCameraGameObject { get; }

        /// <summary>
        /// If this is a CinemachineMixingCamera, this will be the live child (if any).
        /// If this is a state-driving camera, this will be the live child (if any).
        /// Otherwise it will be this virtual camera.
        /// </summary>
        ICinemachineCamera LiveChildOrSelf { get; }

        /// <summary>
        /// The camera that owns this one, if any.
        /// </summary>
        ICinemachineCamera ParentCamera { get; }

        /// <summary>
        /// Tells whether the given camera is a live child of this one.
        /// </summary>
        /// <param name="vcam">The camera to test</param>
        bool IsLiveChild(ICinemachineCamera vcam);
    }
}
