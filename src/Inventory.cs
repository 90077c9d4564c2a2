/*
 * Keeps the list of AssetItem entries and one InventoryCell per entry, keyed by the item's
 * instance ID. Render syncs the UI: it updates or creates a cell for each listed item, then
 * destroys cells whose item is no longer listed. AddItem stacks onto a matching stackable entry or
 * appends the item with quantity 1, RemoveItem drops an entry, and both re-render.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public List<AssetItem> _items;

    [SerializeField]
    private InventoryCell _inventoryCellTemplate;
    [SerializeField]
    private Transform _container;
    [SerializeField]
    private PlayerGeneral _playerInventory;
    /// <summary>
    /// The same asset listed twice maps to one key, so it gets a single cell.
    /// </summary>
    private Dictionary<int, InventoryCell> _itemCells = new Dictionary<int, InventoryCell>();

    public void OnEnable()
    {
        Render(_items);
    }

    public void Render(List<AssetItem> items)
    {
        foreach (var item in items)
        {
            if (_itemCells.TryGetValue(item.GetInstanceID(), out InventoryCell cell))
            {
                // Exists, update.
                cell.Render(item);
            }
            else
            {
                // Doesn't exists, create.
                cell = Instantiate(_inventoryCellTemplate, _container);
                cell.Render(item);
                _itemCells.Add(item.GetInstanceID(), cell);
            }
        }

        // Keys are gathered first because the dictionary can't be changed while it is being
        // enumerated.
        List<int> itemsToRemove = new List<int>();
        foreach (KeyValuePair<int, InventoryCell> kvp in _itemCells)
        {
            // Search if the cell exists.
            if (!items.Exists(item => item.GetInstanceID() == kvp.Key))
            {
                Destroy(kvp.Value.gameObject);
                itemsToRemove.Add(kvp.Key);
            }
        }

        // Removing items from the dictionary.
        itemsToRemove.ForEach(key => _itemCells.Remove(key));
    }

    public void AddItem(AssetItem newItem)
    {
        // Matches by name and only against stackable entries, so a non-stackable item is always
        // appended.
        var existingItem = _items.Find(item => item.name == newItem.name && item.Stackable);
        if (existingItem != null)
        {
            // If the item already exists, increase it.
            existingItem.AddQuantity();
        }
        else
        {
            newItem.Quantity = 1;
            _items.Add(newItem);
        }

        Render(_items);
    }

    public void RemoveItem(AssetItem item)
    {
        if (_items.Remove(item))
        {
            Render(_items);
        }
    }
}
