// Stand-in for Cinemachine, not its code: a virtual camera that keeps its priority, targets and
// lens; there is no camera brain or renderer here.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings { public float FieldOfView; }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int m_Priority = 10;
        public Transform m_LookAt, m_Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60 };
        public int Priority { get => m_Priority; set => m_Priority = value; }
        public Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }
    }
}
