/*
 * Shows one inventory entry. Render stores the item and fills the quantity and icon, and the use
 * button is shown only for stackable items. Delete removes the whole entry whatever its quantity.
 * Use takes one off, removes the entry at zero, applies the health or damage effect through the
 * scene's Potions, and re-renders.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryCell : MonoBehaviour
{
    [SerializeField]
    private TMP_Text _quantityField;
    [SerializeField]
    private Image _iconField;
    [SerializeField]
    private Button _deleteButton;
    [SerializeField]
    private Button _useButton;

    private AssetItem _item;

    public void Render(IItem item)
    {
        // as gives null when the IItem is not an AssetItem; both button handlers work on this
        // stored reference.
        _item = item as AssetItem;

        _quantityField.text = item.Quantity.ToString();
        _iconField.sprite = item.UIIcon;

        if (item.Stackable)
        {
            _deleteButton.gameObject.SetActive(true);
            _useButton.gameObject.SetActive(true);
        }
        else
        {
            _deleteButton.gameObject.SetActive(true);
            _useButton.gameObject.SetActive(false);
        }
    }

    public void OnDeleteButtonClicked()
    {
        Inventory inventory = FindObjectOfType<Inventory>();
        if (inventory != null)
        {
            inventory.RemoveItem(_item);
        }
    }

    public void OnUseButtonClicked()
    {
        _item.SubtractQuantity();

        Inventory inventory = FindObjectOfType<Inventory>();
        // Example: quantity 1 becomes 0, so Inventory removes the entry and destroys this cell's
        // object, and the potion effect below still applies.
        if (_item.Quantity == 0 && inventory != null)
        {
            inventory.RemoveItem(_item);
        }

        if (_item.Type == ItemTypes.Potion)
        {
            Potions potions = FindObjectOfType<Potions>();

            if (_item is HealthPotionSO)
            {
                potions.ApplyHealthEffect(_item as HealthPotionSO);
            }
            else if (_item is DamagePotionSO)
            {
                potions.ApplyDamageEffect(_item as DamagePotionSO);
            }
        }

        Render(_item);
    }
}
