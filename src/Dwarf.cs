/*
 * Dwarf enemy that loads its stat asset from Resources by index and triggers the death animation
 * once health reaches zero. Dead reports the kill to the player only when a FinishGame exists in
 * the scene, then destroys the object.
 */
using UnityEngine;

public class Dwarf  : Enemy
{
    [SerializeField] private string _index;
    [SerializeField] private EnemySounds _enemySounds;

    private Animator _animator;
    private bool _isDead;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        // An _index of 2 loads DwarfStats2. Initialize refills health on that shared asset.
        _enemyStats = Resources.Load<EnemyStats>("Characters/Enemy/Dwarf/DwarfStats" + _index);
        _enemyStats.Initialize();
        _player = FindObjectOfType<Player>();
    }
    private void Update()
    {
        if(_enemyStats.CharacterHealth <= 0 && !_isDead)
        {
            _animator.SetTrigger(AnimatorParams.IsDead);
            // _isDead stops the trigger from firing again on every later frame.
            _isDead = true;
        }
    }

    public void Dead()
    {
        if (FindObjectOfType<FinishGame>() != null)
        {
            _player.DecreaseEnemyCount(this);
        }

        Destroy(gameObject);
    }
}
