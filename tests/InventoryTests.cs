/*
 * Checks pickup, stacking, use and deletion of inventory items by walking over the pickups in the
 * game scene and clicking the buttons of the cells the open inventory shows. The helpers find the
 * player's Inventory component, the stats and a pickup by name; a pickup that has been taken is no
 * longer found, so Pickup then gives null. Some tests add items straight through AddItem and read
 * _items, to reach limits that walking cannot.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class InventoryTests
{
    static PlayerStats Stats => Object.FindObjectOfType<PlayerStats>();
    static Inventory Inventory => Object.FindObjectOfType<PlayerGeneral>().Inventory.GetComponent<Inventory>();
    static GameObject Pickup(string name) => Object.FindObjectsOfType<AddItemToInventory>().FirstOrDefault(p => p.name == name)?.gameObject;
    // Walks back over both health potions and the damage potion.
    static readonly string[] PickAllPotions = { "press s", "wait 2", "release s", "wait 0.1" };

    /// <summary>
    /// In 0.5 s the potion's yaw grows by 7.5 degrees, a turn of 15 degrees per second, and its
    /// height changes but stays within 0 to 1.
    /// </summary>
    [Fact]
    public void PotionsOnTheGroundSpinAndBob()
    {
        using var s = Game();
        var potion = Pickup("HealthPotion1").transform;
        var (y, yaw) = (potion.position.y, potion.eulerAngles.y);
        s.Run("wait 0.5");
        Assert.NotEqual(y, potion.position.y);
        Assert.Equal(yaw + 7.5f, potion.eulerAngles.y, 1);
        s.Run("wait 2");
        Assert.InRange(potion.position.y, 0f, 1f);
    }

    [Fact]
    public void WalkingOverPotionsPicksThemUpAndStacksTheSameKind()
    {
        using var s = Game();
        string picked = s.Run(PickAllPotions);
        Assert.Equal(3, Count(picked, "♪ Player: PickUpPotion"));
        Assert.Null(Pickup("HealthPotion1"));
        var items = Inventory._items;
        Assert.Equal(new[] { ("HealthPotion", 2), ("DamagePotion", 1) }, items.Select(i => (i.name, i.Quantity)));
    }

    [Fact]
    public void WalkingOverTheWeaponAddsItAndLeavesItInPlace()
    {
        using var s = Game();
        string picked = s.Run("press a", "wait 0.75", "release a", "press s", "wait 0.75", "release s", "wait 0.1");
        Assert.DoesNotContain("PickUp", picked);
        Assert.NotNull(Pickup("SwordPickup"));
        string cells = s.Run("tap i", "show Container");
        Assert.Contains("image SwordIcon", cells);
        Assert.DoesNotContain("Use", cells);
        Assert.Contains("Delete", cells);
    }

    [Fact]
    public void InventoryOpensWithTheCursorFreeAndControlsOffThenCloses()
    {
        using var s = Game();
        s.Run(PickAllPotions);
        string open = s.Run("tap i", "show");
        Assert.Contains("cursor None visible", open);
        Assert.Equal(2, Count(open, "InventoryCell(Clone)"));
        Assert.Contains("text \"2\"", open);
        Assert.False(Object.FindObjectOfType<PlayerAim>().enabled);
        Assert.False(Object.FindObjectOfType<Bow>().CanShoot);
        Assert.False(Object.FindObjectOfType<PlayerCombat>().CanAttack);
        Assert.DoesNotContain("fov 30", s.Run("tap 2", "press mouse0", "wait 0.2", "show MainCamera"));

        string closed = s.Run("release mouse0", "tap i", "show");
        Assert.Contains("cursor Locked hidden", closed);
        Assert.DoesNotContain("InventoryPanel", closed);
        Assert.True(Object.FindObjectOfType<PlayerAim>().enabled);
        Assert.Contains("fov 30", s.Run("press mouse0", "wait 0.2", "show MainCamera"));
    }

    [Fact]
    public void UsingPotionsHealsToTheMaximumAndBuffsDamageForTenSeconds()
    {
        using var s = Game();
        // Into and out of the fire leaves 70; the first cell's Use heals to the maximum of 100 and
        // leaves one health potion.
        s.Run("press d", "wait 1.5", "release d", "wait 4.5", "press a", "wait 1.5", "release a");
        Assert.Equal(70, Stats.CharacterHealth);
        s.Run(PickAllPotions);
        s.Run("tap i", "click InventoryCell(Clone)/Use");
        Assert.Equal(100, Stats.CharacterHealth);
        Assert.Contains("text \"1\"", s.Run("show InventoryCell(Clone)/Quantity"));

        // Use#2 clicks the second cell's Use, the damage potion: damage 5 + 10 = 15 with a 10 s
        // timer and its cell gone; 5 s later the timer shows 5, and after 10.1 s damage is 5 again
        // and the timer hidden.
        string buff = s.Run("click InventoryCell(Clone)/Use#2", "wait 0.02", "show Canvas");
        Assert.Contains("text \"Damage: 15\"", buff);
        Assert.Contains("text \"Damage Buff: 10\"", buff);
        Assert.Equal(1, Count(buff, "InventoryCell(Clone)"));
        Assert.Contains("text \"Damage Buff: 5\"", s.Run("wait 5", "show DamageTimer"));
        string after = s.Run("wait 5.1", "show Canvas");
        Assert.Contains("text \"Damage: 5\"", after);
        Assert.Contains("DamageTimer (0.00, 0.00, 0.00) text hidden", after);

        // A second damage potion while the first still acts: both bonuses end together.
        var damagePotion = Object.FindObjectsOfType<DamagePotionSO>().First();
        Inventory.AddItem(damagePotion);
        Inventory.AddItem(damagePotion);
        // Two potions 2 s apart give 5 + 10 + 10 = 25; 10.1 s after the second, 12.1 s after the
        // first, both bonuses are gone and damage is 5.
        string stacked = s.Run("click InventoryCell(Clone)/Use#2", "wait 2", "click InventoryCell(Clone)/Use#2", "wait 0.02", "show DamageText");
        Assert.Contains("text \"Damage: 25\"", stacked);
        Assert.Contains("text \"Damage: 5\"", s.Run("wait 10.1", "show DamageText"));
    }

    [Fact]
    public void DeleteRemovesTheWholeEntry()
    {
        using var s = Game();
        s.Run(PickAllPotions);
        // Delete drops the health potion entry with both its units, leaving only the damage
        // potion, and heals nothing.
        string left = s.Run("tap i", "click InventoryCell(Clone)/Delete", "show Container");
        Assert.Equal(1, Count(left, "InventoryCell(Clone)"));
        Assert.Contains("image DamagePotionIcon", left);
        Assert.Equal(100, Stats.CharacterHealth);
    }

    [Fact]
    public void DraggingACellMovesItUnderThePointerAndBackUnderItsParent()
    {
        using var s = Game();
        s.Run(PickAllPotions);
        s.Run("tap i");
        var cell = Object.FindObjectOfType<InventoryCell>().transform;
        var container = cell.parent;
        // The drag ends with the cell at the pointer's 300, 200 yet still under the container it
        // started in.
        s.Run("drag InventoryCell(Clone) 300 200");
        Assert.Equal(new Vector3(300, 200, 0), cell.position);
        Assert.Same(container, cell.parent);
    }

    [Fact]
    public void StackingQuantityLimitsAndUseOfTheLastOne()
    {
        using var s = Game();
        var inventory = Inventory;
        var potion = Object.FindObjectsOfType<HealthPotionSO>().First();
        var weapon = Object.FindObjectsOfType<WeaponItem>().First();
        // A hundred adds stop at 99; weapons do not stack, so two adds make two entries beside the
        // potion, though the open inventory shows only two cells.
        for (int i = 0; i < 100; i++) inventory.AddItem(potion);
        inventory.AddItem(weapon);
        inventory.AddItem(weapon);
        Assert.Equal(99, potion.Quantity);
        Assert.Equal(3, inventory._items.Count);
        s.Run("tap i");
        Assert.Equal(2, Object.FindObjectsOfType<InventoryCell>().Length);
        s.Run("tap i");

        // With one potion left, using it after fire damage heals to 100, brings the quantity to 0
        // and removes the entry; subtracting again stays at 0.
        potion.Quantity = 1;
        s.Run("press d", "wait 1.5", "release d", "wait 0.5", "press a", "wait 1.5", "release a");
        s.Run("tap i", "click InventoryCell(Clone)/Use");
        Assert.Equal(0, potion.Quantity);
        Assert.DoesNotContain(potion, inventory._items);
        Assert.Equal(100, Stats.CharacterHealth);
        potion.SubtractQuantity();
        Assert.Equal(0, potion.Quantity);
    }
}
