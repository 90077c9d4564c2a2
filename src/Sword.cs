/*
 * While PlayerGeneral reports IsSworded, applies the sword's damage bonus to PlayerStats every
 * frame. When the blade's trigger touches an Enemy-tagged collider and HasAttack is false, it
 * plays the hit sound, deals the player's current damage to that enemy and sets HasAttack. Later
 * contacts then deal nothing, and this class never clears the flag.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    [SerializeField]
    private WeaponItem _sword;
    [SerializeField]
    private PlayerStats _playerStats;
    [SerializeField]
    private PlayerGeneral _playerAbilities;
    [SerializeField]
    private PlayerSounds _playerSounds;

    public bool HasAttack;

    private void Awake()
    {
        _playerAbilities = GetComponentInParent<PlayerGeneral>();
        _playerSounds = GetComponentInParent<PlayerSounds>();
    }

    private void Update()
    {
        if (_playerAbilities.IsSworded)
        {
            _playerStats.ArmedDamage(_sword.DamageIncreased);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Tags.Enemy) && !HasAttack)
        {
            _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.HitSound);
            other.GetComponent<Enemy>().EnemyStats.TakeDamage(_playerStats.CharacterDamage);
            HasAttack = true;
        }
    }
}
