/*
 * Enemy stat asset that adds a detection distance, which EnemyFOV uses as its view radius.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Character Stats", menuName = "CharacterStats/Enemy")]
public class EnemyStats : CharacterStats
{
    [SerializeField] private float _fieldOfViewDistanceAttack;

    public float FieldOfViewDistanceAttack => _fieldOfViewDistanceAttack; 
}
