/*
 * Shared vision logic for enemy AI. CanSeeTarget checks distance, view angle and line of sight to
 * the object tagged Player, and subclasses act on it in their own Update. Start caches the player
 * transform and components, takes the view radius from the stat asset and sets the angle to a full
 * circle. IsAttacking is a public flag that subclasses set and Axe reads; ResetAttackState clears
 * it after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class EnemyFOV : MonoBehaviour
{
    [SerializeField] protected Rigidbody _rb;
    [SerializeField] protected Animator _animator;
    [SerializeField, Range(0, 360)] protected float _viewAngle;
    [SerializeField] protected float _viewRadius;
    [SerializeField] protected LayerMask _targetMask;
    [SerializeField] protected LayerMask _obstacleMask;
    [SerializeField] protected NavMeshAgent _navMeshAgent;
    [SerializeField] protected EnemyStats _enemyStats;
    protected Transform _target;
    public bool IsAttacking;

    void Start()
    {
        _target = GameObject.FindGameObjectWithTag(Tags.Player).transform;
        _navMeshAgent = GetComponent<NavMeshAgent>();
        _animator = GetComponent<Animator>();
        _rb = GetComponent<Rigidbody>();
        // The radius comes from the enemy asset and replaces the inspector value.
        _viewRadius = _enemyStats.FieldOfViewDistanceAttack;
        // Vector3.Angle never exceeds 180, so with 360 the cone test passes everywhere except
        // exactly behind. Sight then depends only on distance and obstacles.
        _viewAngle = 360f;
    }

    protected bool CanSeeTarget()
    {
        // The target must be strictly inside the radius: with a radius of 10, a player exactly 10
        // units away is not seen.
        float distanceToTarget = Vector3.Distance(transform.position, _target.position);
        if (distanceToTarget < _viewRadius)
        {
            Vector3 dirToTarget = (_target.position - transform.position).normalized;
            if (Vector3.Angle(transform.forward, dirToTarget) < _viewAngle / 2f)
            {
                RaycastHit hit;
                // The ray runs against obstacle layers only and stops at the player, so only an
                // obstacle between the two counts as blocking.
                if (Physics.Raycast(transform.position, dirToTarget, out hit, distanceToTarget, _obstacleMask))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Turns a yaw in degrees into a flat unit vector, where 0 points along +Z and 90 along +X.
    /// Local angles first add this object's yaw.
    /// </summary>
    protected Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        if (!angleIsGlobal)
        {
            angleInDegrees += transform.eulerAngles.y;
        }
        return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
    }

    /// <summary>
    /// Clears IsAttacking after delay seconds; DwarfAttacking passes 1.
    /// </summary>
    protected IEnumerator ResetAttackState(float delay)
    {
        yield return new WaitForSeconds(delay);
        IsAttacking = false;
    }

    /// <summary>
    /// Editor drawing shown when selected. During play the angle is 360, so both cone edges point
    /// straight back.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        // Draw sphere indicating the FoV radius
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, _viewRadius);

        // Draw lines indicating the FoV angle
        Vector3 viewAngleA = DirFromAngle(-_viewAngle / 2, false);
        Vector3 viewAngleB = DirFromAngle(_viewAngle / 2, false);

        Gizmos.DrawLine(transform.position, transform.position + viewAngleA * _viewRadius);
        Gizmos.DrawLine(transform.position, transform.position + viewAngleB * _viewRadius);
    }
}
