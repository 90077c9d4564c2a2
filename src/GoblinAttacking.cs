/*
 * Goblin ranged AI. While the player is visible, it turns to face them every frame. When no attack
 * is pending, it runs AttackCoroutine, which waits 3 seconds, holds the Attack animator bool for
 * _attackDelay seconds, then clears IsAttacking. ShootArrow spawns the prefab at the PositionShoot
 * child, aims it at the player, plays the shot sound and sets the arrow's velocity.
 */
using System.Collections;
using UnityEngine;

public class GoblinAttacking : EnemyFOV
{
    [SerializeField] protected float _attackDelay = 2f;
    [SerializeField] protected float _arrowForce = 50f;

    [SerializeField] protected GameObject _arrowPrefab;
    [SerializeField] protected Transform _shootPosition;
    [SerializeField] protected EnemySounds _enemySounds;
    private bool _hasSeen;

    private void Awake()
    {
        // GetComponentInChildren also searches this object, so PositionShoot must be on it or on a
        // child.
        _shootPosition = GetComponentInChildren<PositionShoot>().transform;
        _enemySounds = GetComponent<EnemySounds>();
    }

    private void Update()
    {
        if (CanSeeTarget())
        {
          if(!_hasSeen)
          {
            _enemySounds.AudioSourceGeneral.PlayOneShot(_enemySounds.ReactionSound);
            _hasSeen = true;
          }

            // IsAttacking is set as soon as the coroutine starts, so only one cycle runs at a
            // time. With the defaults, a cycle repeats every 5 seconds (3 plus 2).
            if (!IsAttacking)
            {
                StartCoroutine(AttackCoroutine());
            }

            // Rotaciona o Goblin em direção ao jogador
            RotateTowardsTarget();
        }
    }

    public void ShootArrow()
    {
        Quaternion lookRotation = Quaternion.LookRotation(_target.position - transform.position, Vector3.up);
        GameObject arrow = Instantiate(_arrowPrefab, _shootPosition.position, lookRotation);
        _enemySounds.AudioSourceGeneral.PlayOneShot(_enemySounds.ShootArrowSound);
        Rigidbody arrowRb = arrow.GetComponent<Rigidbody>();
        // Velocity is set directly, so the arrow moves at _arrowForce units per second (50 by
        // default) whatever its mass.
        arrowRb.velocity = arrow.transform.forward * _arrowForce;
    }

    private void RotateTowardsTarget()
    {
        // The full look rotation includes pitch, so the goblin tilts when the player is above or
        // below it.
        Quaternion lookRotation = Quaternion.LookRotation((_target.position - transform.position).normalized);
        transform.rotation =  lookRotation;
    }

    protected IEnumerator AttackCoroutine()
    {
        IsAttacking = true;
        yield return new WaitForSeconds(3f);
        _animator.SetBool(AnimatorParams.Attack, true);
        yield return new WaitForSeconds(_attackDelay);
        _animator.SetBool(AnimatorParams.Attack, false);
        IsAttacking = false;
        
    }
}
