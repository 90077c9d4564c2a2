/*
 * Item asset that tags a potion with a PotionType; the concrete potions derive from it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Potion Asset", menuName = "Item/Potion")]
public class PotionItem : AssetItem
{
    [SerializeField] private PotionType _typePotion;

    public PotionType TypePotion => _typePotion;
}
