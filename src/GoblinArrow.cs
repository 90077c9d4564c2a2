/*
 * Arrow projectile. When it touches the object tagged Player, it damages the player stat asset by
 * the enemy asset's damage and plays hit and voice clips from that object's PlayerSounds. It then
 * destroys itself. Any other trigger contact starts a three-second timer that destroys the arrow.
 */
using System.Collections;
using UnityEngine;

public class GoblinArrow : MonoBehaviour
{
    [SerializeField] private PlayerStats _stats;
    [SerializeField] private EnemyStats _enemyStats;
    [SerializeField] private PlayerSounds _playerSounds;

    private void OnTriggerEnter(Collider other) 
    {
        PlayerSounds playerSounds = other.GetComponent<PlayerSounds>();

        if (other.CompareTag(Tags.Player))
        {
            _stats.TakeDamage(_enemyStats.CharacterDamage);
            playerSounds.AudioSourceGeneral.PlayOneShot(playerSounds.HitSound);
            playerSounds.AudioSourceGeneral.PlayOneShot(playerSounds.HitVoiceFemaleSound);
            Destroy(gameObject);
        }

        // Each contact starts its own timer, and the first to finish destroys the arrow.
        // Coroutines end with their object, so the loop stops there.
        StartCoroutine(DestroyArrows());
    }

    private IEnumerator DestroyArrows()
    {       
        while(true)
        {
            yield return new WaitForSeconds(3f);
            Destroy(gameObject);
        }
    }
}
