/*
 * Describes an item by its quantity, UI icon sprite, kind (weapon or potion) and whether it
 * stacks.
 */
using UnityEngine;

public interface IItem
{
    int Quantity { get; }
    Sprite UIIcon { get; }

    ItemTypes Type { get; }

    bool Stackable { get; }
}
public enum ItemTypes
{
    Weapon,
    Potion
}
