/*
 * Per-enemy audio holder with serialized clips for reactions, hits, arrows and death. Awake takes
 * the existing AudioSource for footsteps and makes it fully 3D. It then adds a second AudioSource
 * for everything else, replacing any inspector assignment. Other scripts read the clips and the
 * general source, and the three public Play methods use them here.
 */
using UnityEngine;

public class EnemySounds : MonoBehaviour
{
    [SerializeField] private EnemyStats _enemyStats;

    [SerializeField] private AudioSource _audioSourceGeneral;

    [Header("Footsteps Sounds")]
    [SerializeField] private AudioSource _audioSourceFootsteps;
    [SerializeField] private AudioClip[] _footstepSounds;

    [Header("Combat Sounds")]
    [SerializeField] private AudioClip _hitSound;
    [SerializeField] private AudioClip _hitVoiceSound;

    [Header("See Player Sounds")]
    [SerializeField] private AudioClip _reactionSound;

    [Header("Bow Sounds")]
    [SerializeField] private AudioClip _shootArrowSound;

    [Header("Hit Player Sounds")]
    [SerializeField] private AudioClip _hitPlayerSound;

    [Header("Dead Sounds")]
    [SerializeField] private AudioClip _diedSound;

    public AudioSource AudioSourceGeneral => _audioSourceGeneral;
    public AudioClip ShootArrowSound => _shootArrowSound;
    public AudioClip HitPlayerSound => _hitPlayerSound;
    public AudioClip ReactionSound => _reactionSound;
    public AudioClip HitSound => _hitSound;
    public AudioClip HitVoiceSound => _hitVoiceSound;
    private void Awake()
    {
        // GetComponent returns the first AudioSource, so this must run before the AddComponent
        // below or it could pick up the new one.
        _audioSourceFootsteps = GetComponent<AudioSource>();
        _audioSourceGeneral = gameObject.AddComponent<AudioSource>();
        // A spatialBlend of 1 makes footsteps fully 3D, while the added general source keeps the
        // 2D default.
        _audioSourceFootsteps.spatialBlend = 1;
        _audioSourceGeneral.volume = 1f;
        _audioSourceGeneral.playOnAwake = false;
    }
    public void PlayFootstepSound()
    {
        // Footsteps play only when the asset's speed is at least 1; otherwise any footstep already
        // playing is stopped.
        if(_enemyStats.CharacterSpeed >= 1)
        {
            // With an empty array, indexing would fail, so the method returns with a warning.
            // Otherwise the integer Random.Range excludes its upper bound, which picks an index
            // from 0 to Length-1.
            if (_footstepSounds.Length == 0)
            {
                Debug.LogWarning("No footstep sounds assigned.");
                return;
            }

            // Selecionar um som de passo aleatório
            AudioClip selectedSound = _footstepSounds[Random.Range(0, _footstepSounds.Length)];

            // Reproduzir o som de passo
            _audioSourceFootsteps.PlayOneShot(selectedSound);
        }else
        {
            _audioSourceFootsteps?.Stop();
        }
    }
    public void AttackPlaySound()
    {
        AudioSourceGeneral.PlayOneShot(_hitVoiceSound);
    }

    public void DeadPlaySound()
    {
        AudioSourceGeneral.PlayOneShot(_diedSound);
    }
}
