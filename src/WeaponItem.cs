/*
 * Weapon item asset holding a weapon type and a serialized damage increase, both exposed
 * read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Weapon Asset", menuName = "Item/Weapon")]
public class WeaponItem : AssetItem
{
    [SerializeField] private WeaponType _weaponType;
    [SerializeField] private int _damageIncreased;

    public int DamageIncreased => _damageIncreased;
    public WeaponType WeaponType => _weaponType;
}
