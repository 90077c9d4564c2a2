/*
 * Dwarf melee AI. While the player is visible, it chases with the NavMeshAgent and triggers an
 * attack once within stopping distance. IsAttacking is set on each attack and cleared one second
 * later by ResetAttackState. That both spaces out attacks and opens the window in which Axe deals
 * damage. When sight is lost, the run animation stops and the agent's destination is set to its
 * own position.
 */
using UnityEngine;

public class DwarfAttacking : EnemyFOV
{
    [SerializeField] private EnemySounds _enemySound;
    [SerializeField] private PlayerSounds _playerSound;
    private bool _hasSeen;

    private void Awake()
    {
        _enemySound = GetComponent<EnemySounds>();
        _playerSound = FindObjectOfType<PlayerSounds>();
    }
    private void Update()
    {
        if (CanSeeTarget())
        {
            // The reaction sound plays only on the first sighting, because _hasSeen is never
            // reset.
            if(!_hasSeen)
            {
                _playerSound.AudioSourceGeneral.PlayOneShot(_enemySound.ReactionSound);
                _hasSeen = true;
            }

            // While an attack is in progress, the dwarf neither moves nor turns.
            if (!IsAttacking)
            {
                if(Vector3.Distance(transform.position, _target.position) <= _navMeshAgent.stoppingDistance)
                {
                    _animator.SetTrigger(AnimatorParams.Attack);
                    IsAttacking = true;
                    StartCoroutine(ResetAttackState(1f));
                }else
                {
                    _navMeshAgent.SetDestination(_target.position);
                    transform.LookAt(_target);
                    _animator.SetBool(AnimatorParams.IsRunning, true);
                    _animator.SetBool(AnimatorParams.Attack, false);
                }         
            }
        }else
        {
            _animator.SetBool(AnimatorParams.IsRunning, false);
            // Using its own position as the destination halts the agent where it stands.
            _navMeshAgent.SetDestination(transform.position);
        }
    }
}
