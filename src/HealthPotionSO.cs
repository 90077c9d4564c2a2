/*
 * Potion asset whose only addition is a serialized health bonus, exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Health Potion", menuName = "Item/Potion/HealthPotion")]
public class HealthPotionSO : PotionItem
{
    [SerializeField] private int _healthBonusApplied;

    public int HealthBonusApplied => _healthBonusApplied;
}
