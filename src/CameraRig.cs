/*
 * Eases this rig toward a target in LateUpdate, after the target has moved that frame; the target
 * defaults to the Player-tagged object.
 */
using UnityEngine;

public class CameraRig : MonoBehaviour
{
    public Transform target;
    public Camera mainCamera;

    public float smoothTime = 0.2f;

    /// <summary>
    /// SmoothDamp reads and updates this on every call, so it must persist between frames.
    /// </summary>
    private Vector3 _currentVelocity = Vector3.zero;
    private void Awake()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag(Tags.Player).transform;
        }

        mainCamera = Camera.main;
    }

    private void LateUpdate()
    {
        transform.position = Vector3.SmoothDamp(
            transform.position, target.position, ref _currentVelocity, smoothTime);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, mainCamera.transform.position);
    }
}
