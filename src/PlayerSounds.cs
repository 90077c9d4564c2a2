/*
 * Plays the player's footstep, jump, landing and arrow-shot clips, and exposes its combat, equip,
 * pickup and death clips through read-only properties for other components to play. Start replaces
 * the inspector references with components found at runtime and adds a second AudioSource, so
 * footsteps and one-shot effects run on separate sources. Each footstep call reads the speed
 * modifier from PlayerGeneral and the draw state from Bow.
 */
using UnityEngine;
using System;

public class PlayerSounds : MonoBehaviour
{
    /// <summary>
    /// Threshold compared against SpeedModifier: below 0.3 no step plays and the footstep source is
    /// stopped.
    /// </summary>
    float _minimumSpeedValue = 0.3f;

    [SerializeField] private PlayerGeneral _playerGeneral;
    [SerializeField] private Bow _bow;
    [SerializeField] private AudioSource _audioSourceGeneral;

    [Header("Jumping Sounds")]
    [SerializeField] private AudioSource _audioSourceFootsteps;
    [SerializeField] private AudioClip[] _footstepSounds;

    [Header("Jumping Sounds")]
    [SerializeField] private AudioClip _landingStepSound;
    [SerializeField] private AudioClip _landingVoiceSound;
    [SerializeField] private AudioClip _jumpingStepSound;
    [SerializeField] private AudioClip _jumpingVoiceSound;

    [Header("Combat Sounds")]
    [SerializeField] private AudioClip[] _hitsSounds;
    [SerializeField] private AudioClip[] _hitsVoiceSounds;

    [Header("Bow Sounds")]
    [SerializeField] private AudioClip _drawBowSound;
    [SerializeField] private AudioClip _shootArrowSound;

    [Header("Hit Sounds")]
    [SerializeField] private AudioClip _hitSound;
    [SerializeField] private AudioClip _hitVoiceFemaleSound;

    [Header("Equip Sounds")]
    [SerializeField] private AudioClip _equipBowSound;
    [SerializeField] private AudioClip _equipSwordSound;

    [Header("NeedHeal Sounds")]
    [SerializeField] private AudioClip _needHealSound;

    [Header("PickUp Sounds")]
    [SerializeField] private AudioClip _pickUpPotionSound;

    [Header("PickUp Sounds")]
    [SerializeField] private AudioClip _diedSound;

    public AudioSource AudioSourceGeneral { get { return _audioSourceGeneral; } }
    public AudioClip[] AudioHitClips { get { return _hitsSounds; } }
    public AudioClip[] HitsVoiceSounds { get { return _hitsVoiceSounds; } }
    public AudioClip DrawBowSound { get { return _drawBowSound; } }
    public AudioClip ShootArrowSound { get { return _shootArrowSound; } }
    public AudioClip HitSound { get { return _hitSound; } }
    public AudioClip EquipBowSound { get { return _equipBowSound; } }
    public AudioClip EquipSwordSound { get { return _equipSwordSound; } }
    public AudioClip NeedHealSound { get { return _needHealSound; } }
    public AudioClip PickUpPotionSound { get { return _pickUpPotionSound; } }
    public AudioClip HitVoiceFemaleSound { get { return _hitVoiceFemaleSound; } }
    public AudioClip DiedSound { get { return _diedSound; } }

    void Start()
    {
        _playerGeneral = GetComponent<PlayerGeneral>();
        // Must run before the AddComponent below. On an object without its own AudioSource, this
        // lookup could otherwise return the new general source, and both roles would share one
        // source.
        _audioSourceFootsteps = GetComponent<AudioSource>();
        _bow = GetComponentInChildren<Bow>();
        // A new source is added on every Start, replacing the inspector value. Clearing
        // playOnAwake keeps it silent until a clip is requested.
        _audioSourceGeneral = gameObject.AddComponent<AudioSource>();
        _audioSourceGeneral.playOnAwake = false;
    }

    public void PlayFootstepSound()
    {
        // Example: a speed modifier of 0.5 with the bow not drawn plays a step. A modifier of 0.2,
        // or any speed while BowDraw is true, stops the footstep source instead.
        if (_playerGeneral.SpeedModifier >= _minimumSpeedValue
            && !_bow.BowDraw)
        {
            if (_footstepSounds.Length == 0)
            {
                Debug.LogWarning("No footstep sounds assigned.");
                return;
            }

            // Integer Random.Range excludes its upper bound, so with four clips the index runs
            // from 0 to 3.
            AudioClip randomClip = _footstepSounds[UnityEngine.Random.Range(0, _footstepSounds.Length)];
            _audioSourceFootsteps.PlayOneShot(randomClip);
        }
        else
        {
            _audioSourceFootsteps?.Stop();
        }
    }

    public void PlayLandingSound()
    {
        // PlayOneShot layers clips, so the step and voice play together on one source.
        _audioSourceGeneral?.PlayOneShot(_landingStepSound);
        _audioSourceGeneral?.PlayOneShot(_landingVoiceSound);
    }

    public void PlayJumpingSound()
    {
        _audioSourceGeneral?.PlayOneShot(_jumpingStepSound);
        _audioSourceGeneral?.PlayOneShot(_jumpingVoiceSound);
    }

    public void PlayShootArrowSound()
    {
        _audioSourceGeneral?.PlayOneShot(_shootArrowSound);
    }
}
