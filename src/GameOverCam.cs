/*
 * Points the attached Cinemachine virtual camera at the object tagged LevelCompleteCollider and
 * raises its priority to 12 so that it becomes the live camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class GameOverCam : MonoBehaviour
{
    public void assignCam(Transform t)
    {
        GameObject _t;
        _t=GameObject.FindGameObjectWithTag("LevelCompleteCollider");
        GetComponent<CinemachineVirtualCamera>().Follow=_t.transform;
        GetComponent<CinemachineVirtualCamera>().LookAt=_t.transform;
        GetComponent<CinemachineVirtualCamera>().Priority=12;
    }
}
