/*
 * Mouse-look for the third-person camera: the Cinemachine axis states advance each frame.
 * LateUpdate then writes the vertical value as pitch on the camera follow target and the
 * horizontal value as yaw on the player body. While the bow zooms, the bowed follow target gets
 * the same pitch.
 */
using Cinemachine;
using UnityEngine;

public class PlayerAim : MonoBehaviour
{
    [SerializeField] private AxisState xAxis;
    public AxisState yAxis;

    [SerializeField] private Transform _cameraFollowPosition;
    [SerializeField] private Transform _cameraFollowPositionBowed;

    [SerializeField] private Bow _bow;
    
    private void Awake()
    {
        // Locked and hidden at start; PlayerGeneral and Player unlock it for the inventory, menu,
        // death and win screens.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void Update()
    {
        xAxis.Update(Time.deltaTime);
        yAxis.Update(Time.deltaTime);
    }

    private void LateUpdate()
    {
        _cameraFollowPosition.localEulerAngles = new Vector3(yAxis.Value, 
            _cameraFollowPosition.localEulerAngles.y, _cameraFollowPosition.localEulerAngles.z);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, xAxis.Value,
            transform.eulerAngles.z);

        if (_bow.IsZooming)
        {
            _cameraFollowPositionBowed.localEulerAngles = new Vector3(yAxis.Value, 
                _cameraFollowPosition.localEulerAngles.y, _cameraFollowPosition.localEulerAngles.z);

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, xAxis.Value,
                transform.eulerAngles.z);
        }
    }
}
