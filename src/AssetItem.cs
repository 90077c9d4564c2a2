/*
 * Base item asset implementing IItem. It holds a quantity, an icon, an item type and a stackable
 * flag, and changes the quantity one step at a time within 0 to 99.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Item Asset", menuName = "Item/Default")]
public class AssetItem : ScriptableObject, IItem
{
    [SerializeField] private int _quantity;
    [SerializeField] private Sprite _uiIcon;
    [SerializeField] private ItemTypes _type;
    [SerializeField] private bool _stackable;

    private int _maxQuantity = 99;

    public int Quantity { get => _quantity; set => _quantity =  value; }
    public Sprite UIIcon => _uiIcon;
    public ItemTypes Type => _type;
    /// <summary>
    /// Potions count as stackable whatever the serialized flag says.
    /// </summary>
    public bool Stackable => _type == ItemTypes.Potion || _stackable;

    /// <summary>
    /// Steps stay within 0 to 99: at 99 AddQuantity leaves it unchanged, and at 0 SubtractQuantity
    /// does too. The Quantity setter skips this range.
    /// </summary>
    public void AddQuantity() => _quantity = (_quantity < _maxQuantity) ? _quantity + 1 : _quantity;
    public void SubtractQuantity() => _quantity = (_quantity > 0) ? _quantity - 1 : _quantity;
}
