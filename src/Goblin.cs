/*
 * Goblin enemy that loads its stat asset from Resources by index and triggers the death animation
 * once health reaches zero. Dead reports the kill only when a FinishGame is in the scene, then
 * destroys the object.
 */
using UnityEngine;

public class Goblin : Enemy
{
    [SerializeField] private string _index;

    private Animator _animator;
    private bool _isDead;

    private void Awake()
    {
        // An _index of 1 loads GoblinStats1. Goblins with the same index share one asset, so they
        // share its health.
        _enemyStats = Resources.Load<EnemyStats>("Characters/Enemy/Goblin/GoblinStats" + _index);
        _enemyStats.Initialize();
        _player = FindObjectOfType<Player>();
        _animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if(_enemyStats.CharacterHealth <= 0 && !_isDead)
        {
            _animator.SetTrigger(AnimatorParams.IsDead);
            _isDead = true;
        }
    }

    public void Dead()
    {
        if(FindObjectOfType<FinishGame>() != null)
        {
            _player.DecreaseEnemyCount(this);
        }

        Destroy(gameObject);
    }
}
