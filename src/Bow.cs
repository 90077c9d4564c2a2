/*
 * Drives the bow while PlayerGeneral reports IsBowed, applying the bow's damage bonus each frame.
 * When CanShoot allows, holding the left mouse button moves the Cinemachine camera to the bowed
 * follow point with a narrower lens and pitch range, sets the Aiming and AfterShot flags and shows
 * the crosshair. Releasing the button restores the default camera, clears Aiming, sets Release and
 * hides the crosshair, and AfterShot is cleared _timeAfterShoot seconds later. ShootArrow is the
 * separate public step that spawns an arrow at the fire point and launches it toward what the
 * screen centre points at.
 */
using Cinemachine;
using System.Collections;
using TMPro;
using UnityEngine;

public class Bow : MonoBehaviour
{
    [SerializeField]
    private PlayerStats _playerStats;
    [SerializeField]
    private PlayerSounds _playerSounds;
    [SerializeField]
    private PlayerAim _playerAim;
    [SerializeField]
    private PlayerGeneral _playerAbilities;
    [SerializeField]
    private WeaponItem _bow;
    [SerializeField]
    private GameObject _arrowPrefab;
    [SerializeField]
    private Transform _firePoint;
    [SerializeField]
    private CinemachineVirtualCamera _virtualCamera;
    [SerializeField]
    private Transform _cameraFollowPositionDefault;
    [SerializeField]
    private Transform _cameraFollowPositionBowed;
    [SerializeField]
    private GameObject _crosshair;

    private float _arrowSpeed;
    private float _timeAfterShoot = 1f;
    private bool _isZooming;
    private bool _bowDraw;    

    /// <summary>
    /// When false, Update skips both mouse checks, but the damage bonus is still applied.
    /// </summary>
    public bool CanShoot = true;
    public bool BowDraw => _bowDraw;
    public bool IsZooming => _isZooming;

    private float _maxDistance = 100f;

    private void Awake()
    {
        _playerSounds = GetComponentInParent<PlayerSounds>();
        _playerAbilities = GetComponentInParent<PlayerGeneral>();
        _playerAim = GetComponentInParent<PlayerAim>();
        // Both follow points are looked up by tag, replacing any inspector values.
        _cameraFollowPositionDefault = 
            GameObject.FindGameObjectWithTag(Tags.PositionDefault).GetComponent<Transform>();
        _cameraFollowPositionBowed = 
            GameObject.FindGameObjectWithTag(Tags.PositionBowed).GetComponent<Transform>();

        // Read only once, so later changes to ArrowSpeed don't reach arrows fired by this bow.
        _arrowSpeed = _playerStats.ArrowSpeed;
    }

    private void Update()
    {
        if (_playerAbilities.IsBowed)
        {
            _playerStats.ArmedDamage(_bow.DamageIncreased);

            if (CanShoot)
            {
                // GetMouseButton is true on every held frame, so the zoom and flags are reapplied
                // each frame; GetMouseButtonUp below fires only on the release frame.
                if (Input.GetMouseButton(0))
                {
                    CameraPositionBowed();

                    _playerAbilities.Animator.SetBool(AnimatorParams.Aiming, true);
                    _playerAbilities.Animator.SetBool(AnimatorParams.AfterShot, true);
                    _crosshair.SetActive(true);
                }

                if (Input.GetMouseButtonUp(0))
                {
                    CameraPositionDefault();

                    _playerAbilities.Animator.SetLayerWeight(1, 0);
                    _playerAbilities.Animator.SetBool(AnimatorParams.Aiming, false);

                    StartCoroutine(ReleaseAimingAfterDelay(_timeAfterShoot));

                    _playerAbilities.Animator.SetBool(AnimatorParams.Release, true);
                    _crosshair.SetActive(false);
                }
            }
        }
    }
    public void ShootArrow()
    {
        GameObject arrow = Instantiate(_arrowPrefab, _firePoint.position, _firePoint.rotation);
        Rigidbody arrowRb = arrow.GetComponent<Rigidbody>();

        // Calculate the direction from the center of the screen.
        Vector3 screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Ray ray = Camera.main.ScreenPointToRay(screenCenter);

        // Pointing the arrow from the fire point at the ray's hit makes it meet the surface under
        // the screen centre even though it starts away from the camera. Beyond _maxDistance, which
        // is 100, it falls back to the ray direction.
        if (Physics.Raycast(ray, out RaycastHit hit, _maxDistance))
        {
            // If it is aiming at something, the arrow looks at the point of impact (or hit).
            arrow.transform.LookAt(hit.point);
        }
        else
        {
            // If it doesn't hit anything, it will shoot using the camera's direction.
            arrow.transform.rotation = Quaternion.LookRotation(ray.direction);
        }

        // Use the transform's forward to ensure that the arrow moves in the direction it is pointing.
        arrowRb.velocity = arrow.transform.forward * _arrowSpeed;
    }

    private void CameraPositionDefault()
    {
        _isZooming = false;

        _virtualCamera.Follow = _cameraFollowPositionDefault;
        _virtualCamera.LookAt = _cameraFollowPositionDefault;
        _virtualCamera.m_Lens.FieldOfView = 60;

        _playerAim.yAxis.m_MinValue = -90;
        _playerAim.yAxis.m_MaxValue = 90;
    }

    private void CameraPositionBowed()
    {
        _isZooming = true;

        _virtualCamera.Follow = _cameraFollowPositionBowed;
        _virtualCamera.LookAt = _cameraFollowPositionBowed;
        // The default view uses 60 degrees with pitch limits of -90 to 90; this bowed view halves
        // the field of view to 30 and narrows pitch to -30 to 30.
        _virtualCamera.m_Lens.FieldOfView = 30;

        _playerAim.yAxis.m_MinValue = -30;
        _playerAim.yAxis.m_MaxValue = 30;
    }

    #region Coroutines

    private IEnumerator ReleaseAimingAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        _playerAbilities.Animator.SetBool(AnimatorParams.AfterShot, false);
    }
    #endregion
}
