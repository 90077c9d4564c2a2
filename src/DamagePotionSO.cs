/*
 * Potion asset whose only addition is a serialized damage bonus, exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Damage Potion", menuName = "Item/Potion/DamagePotion")]
public class DamagePotionSO : PotionItem
{
    [SerializeField] private int _damageBonusApplied;

    public int DamageBonusApplied => _damageBonusApplied;
}
