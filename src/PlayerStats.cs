/*
 * Player stat asset that adds a serialized arrow speed to the shared character stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Player Stats", menuName = "CharacterStats/Player")]
public class PlayerStats : CharacterStats
{
    [SerializeField] private float _arrowSpeed;

    public float ArrowSpeed => _arrowSpeed;
}
