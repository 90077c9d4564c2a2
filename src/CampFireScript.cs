/*
 * Damages the player while they stand in this trigger. Entering sets a flag and starts a loop that
 * deals _damageFire, plays a hit voice and then waits _damageInterval. Leaving clears the flag,
 * and the loop ends at its next check; entering again while it still waits keeps that one loop.
 */
using System.Collections;
using UnityEngine;

public class CampFireScript : MonoBehaviour
{
    [SerializeField]
    private PlayerStats _playerStats;
    [SerializeField]
    private PlayerSounds _playerSounds;
    [SerializeField]
    private float _damageInterval = 2f;
    [SerializeField]
    private int _damageFire = 10;

    private bool _isPlayerInside;
    private Coroutine _damageCoroutine;

    private void Awake()
    {
        _playerSounds = FindObjectOfType<PlayerSounds>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Tags.Player))
        {
            _isPlayerInside = true;
            if (_damageCoroutine == null)
            {
                _damageCoroutine = StartCoroutine(TakeDamageFromFire());
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Tags.Player))
        {
            _isPlayerInside = false;
        }
    }

    private IEnumerator TakeDamageFromFire()
    {
        // With the defaults of 10 every 2 s, staying 5 s deals 30, with hits at 0, 2 and 4 s.
        while(_isPlayerInside)
        {
            _playerStats.TakeDamage(_damageFire);
            _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.HitVoiceFemaleSound);
            yield return new WaitForSeconds(_damageInterval);
        }        
        _damageCoroutine = null;
    }
}
