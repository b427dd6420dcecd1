// Stand-in for the Cinemachine package: a virtual camera whose pipeline is the orbital transposer
// beside it; after each frame it puts the main camera at the followed target plus the offset,
// turned by the heading bias, looking at the target.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineComponentBase : MonoBehaviour
    {
    }

    public class CinemachineOrbitalTransposer : CinemachineComponentBase
    {
        [System.Serializable]
        public struct Heading
        {
            public float m_HeadingBias;
        }

        public Vector3 m_FollowOffset;
        public Heading m_Heading;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_Follow;
        public Transform m_LookAt;

        public CinemachineComponentBase[] GetComponentPipeline() { return GetComponentsInChildren<CinemachineComponentBase>(true); }

        void LateUpdate()
        {
            var camera = Camera.main;
            var body = GetComponentPipeline()[0] as CinemachineOrbitalTransposer;
            if (camera == null || body == null || m_Follow == null) return;
            camera.transform.position = m_Follow.position + Quaternion.Euler(0, body.m_Heading.m_HeadingBias, 0) * body.m_FollowOffset;
            if (m_LookAt != null) camera.transform.LookAt(m_LookAt);
        }
    }
}
