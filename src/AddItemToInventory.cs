/*
 * Pickup trigger: when the Player-tagged collider enters, it adds the configured item to the
 * scene's Inventory. Potion pickups also play the pickup sound and destroy their object, while
 * other item types leave it in place.
 */
using UnityEngine;

public class AddItemToInventory : MonoBehaviour
{
    [SerializeField]
    private Inventory _inventory;
    [SerializeField]
    private AssetItem _item;
    [SerializeField]
    private PlayerSounds _playerSounds;

    private void Awake()
    {
        _inventory = FindObjectOfType<Inventory>();
        _playerSounds = FindObjectOfType<PlayerSounds>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Check if the player touches the objects that contain this script.
        if (other.CompareTag(Tags.Player))
        {
            AddItem();

            if (_item.Type == ItemTypes.Potion)
            {
                _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.PickUpPotionSound);
                Destroy(gameObject);
            }
        }
    }

    public void AddItem()
    {
        _inventory.AddItem(_item);
    }
}
