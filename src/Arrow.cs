/*
 * On touching an Enemy-tagged trigger, deals the player's current damage to that enemy, plays the
 * hit sound and destroys the arrow; other colliders are ignored.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    [SerializeField]
    private PlayerStats _playerStats;
    [SerializeField]
    private PlayerSounds _playerSounds;

    private Rigidbody _rb;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // Keeps the rigidbody's centre of mass 3 units up local Y, setting it again every frame.
        _rb.centerOfMass = new Vector3(0f, 3f, 0f);        
    }

    private void OnTriggerEnter(Collider other)
    {
        _playerSounds = FindObjectOfType<PlayerSounds>();

        if (other.CompareTag(Tags.Enemy))
        {
            other.GetComponent<Enemy>().EnemyStats.TakeDamage(_playerStats.CharacterDamage);
            _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.HitSound);
            Destroy(gameObject);
        }
    }
}
