/*
 * Base enemy component holding the stat asset, player stats and player reference that Dwarf and
 * Goblin fill in.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] protected EnemyStats _enemyStats;
    [SerializeField] protected PlayerStats _playerStats;
    [SerializeField] protected Player _player;

    public EnemyStats EnemyStats => _enemyStats;
    private void Awake() 
    {
        _playerStats = FindObjectOfType<PlayerStats>();
    }
}
