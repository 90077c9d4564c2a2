/*
 * Trigger on an enemy's weapon that hurts the player. Awake finds the enemy's sounds and FOV on
 * parent objects and the player's sounds anywhere in the scene. On contact, the enemy asset's
 * damage is subtracted from the player stat asset and a hit sound plays.
 */
using UnityEngine;

public class Axe : MonoBehaviour
{
    [SerializeField] private EnemyFOV _enemyFOV;
    [SerializeField] private PlayerStats _playerStats;
    [SerializeField] private EnemyStats _enemyStats;
    [SerializeField] private EnemySounds _enemySounds;
    [SerializeField] private PlayerSounds _playerSounds;
    [SerializeField] private Player _player;

    private void Awake()
    {
        _enemySounds = GetComponentInParent<EnemySounds>();
        _enemyFOV = GetComponentInParent<EnemyFOV>();
        _playerSounds = FindObjectOfType<PlayerSounds>();
    }

    private void OnTriggerEnter(Collider other) 
    {
        // IsAttacking gates the hit, so touching the player outside an attack window deals
        // nothing.
        if(other.CompareTag(Tags.Player) && _enemyFOV.IsAttacking)
        {
            _playerStats.TakeDamage(_enemyStats.CharacterDamage);
            _playerSounds.AudioSourceGeneral.PlayOneShot(_enemySounds.HitPlayerSound);
            Debug.Log("AUe");
        } 
    }
}
