/*
 * Checks equipping the sword and bow, the sword combo, and the bow's aim, zoom and arrow hits,
 * reading enemy health from the enemies' stats assets. Shot holds the fire button 0.3 s and then
 * waits 0.5 s for the arrow, and the kill tests repeat it.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;
using static Session;

public class WeaponTests
{
    static string[] Shot => new[] { "press mouse0", "wait 0.3", "release mouse0", "wait 0.5" };
    /// <summary>
    /// For Dwarf this loads Characters/Enemy/Dwarf/DwarfStats1.
    /// </summary>
    static int Health(string enemy) => Resources.Load<EnemyStats>($"Characters/Enemy/{enemy}/{enemy}Stats1").CharacterHealth;

    /// <summary>
    /// The sword adds 10 and the bow 5 to base 5, giving 15 and 10; tapping 1 again puts the sword
    /// away, and tapping 1 with the bow out swaps them, each weapon going back to its Default slot.
    /// </summary>
    [Fact]
    public void TakingAWeaponPutsItInHandAddsItsBonusAndPutsTheOtherAway()
    {
        using var s = Game();
        string sword = s.Run("tap 1", "wait 0.1", "show Canvas/DamageText");
        Assert.Contains("♪ Player: EquipSword", sword);
        Assert.Contains("text \"Damage: 15\"", sword);
        Assert.Contains("Sword", s.Run("show SwordPositionEquiped"));
        Assert.Contains("text \"Damage: 5\"", s.Run("tap 1", "wait 0.1", "show Canvas/DamageText"));
        Assert.Contains("Sword", s.Run("show SwordPositionDefault"));

        string bow = s.Run("tap 2", "wait 0.1", "show Canvas/DamageText");
        Assert.Contains("♪ Player: EquipBow", bow);
        Assert.Contains("text \"Damage: 10\"", bow);
        Assert.Contains("Bow", s.Run("show BowPositionEquiped"));
        Assert.Contains("text \"Damage: 15\"", s.Run("tap 1", "wait 0.1", "show Canvas/DamageText"));
        Assert.Contains("Bow", s.Run("show BowPositionDefault"));
    }

    [Fact]
    public void SwordSwingsHitTheEnemyOncePerSwingThroughTheCombo()
    {
        using var s = Game();
        // Each swing costs 15 of the dwarf's 60: 45 after one, 15 after three; a fourth starts the
        // combo again at ComboVoice1 and leaves 0.
        s.Run("tap 1", "press w", "wait 3.3", "release w", "wait 1.2");
        string first = s.Run("tap mouse0", "show Player");
        Assert.Contains("♪ Player: SwordSwing2\n♪ Player: ComboVoice1", first.Replace("\r", ""));
        Assert.Contains("L2:Hit1", first);
        s.Run("wait 1");
        Assert.Equal(45, Health("Dwarf"));
        Assert.Contains("slider 45/60", s.Run("show Dwarf/HealthBar"));
        Assert.Contains("ComboVoice2", s.Run("tap mouse0", "wait 1"));
        Assert.Contains("ComboVoice3", s.Run("tap mouse0", "wait 1"));
        Assert.Equal(15, Health("Dwarf"));
        Assert.Contains("ComboVoice1", s.Run("tap mouse0", "wait 0.3"));
        Assert.Equal(0, Health("Dwarf"));
    }

    [Fact]
    public void BowZoomsWhileHeldAndRestoresOnRelease()
    {
        using var s = Game();
        var aim = Object.FindObjectOfType<PlayerAim>();
        // Holding the bow zooms to fov 30 and narrows pitch to -30 to 30, so -200 stops at -30;
        // releasing shoots and restores fov 60 and -90 to 90.
        string held = s.Run("tap 2", "press mouse0", "wait 0.2", "show MainCamera", "show Crosshair");
        Assert.Contains("fov 30", held);
        Assert.Contains("Crosshair", held);
        Assert.Equal((-30f, 30f), (aim.yAxis.m_MinValue, aim.yAxis.m_MaxValue));
        s.Run("look 0 -200", "wait 0.1");
        Assert.Equal(-30f, aim.yAxis.Value);

        string released = s.Run("release mouse0", "wait 0.1", "show MainCamera", "show Canvas");
        Assert.Contains("♪ Player: ShootArrow", released);
        Assert.Contains("fov 60", released);
        Assert.DoesNotContain("Crosshair", released);
        Assert.Equal((-90f, 90f), (aim.yAxis.m_MinValue, aim.yAxis.m_MaxValue));
    }

    [Fact]
    public void ArrowFliesToWhatTheScreenCentreHitsOrAlongTheCameraAndDamagesTheEnemy()
    {
        using var s = Game();
        // From the start the arrow hits the dwarf, 60 to 50, and is gone; aimed upward, a new
        // arrow flies within 1 degree of the camera's forward and misses.
        string hit = s.Run(new[] { "tap 2" }.Concat(Shot).ToArray());
        Assert.Contains("♪ Player: Hit", hit);
        Assert.Equal(50, Health("Dwarf"));
        Assert.Empty(Object.FindObjectsOfType<Arrow>());

        s.Run("press mouse0", "wait 0.2", "look 0 -200", "wait 0.1", "release mouse0", "wait 0.04");
        var arrow = Object.FindObjectOfType<Arrow>().transform;
        Assert.True(Vector3.Angle(arrow.forward, Camera.main.transform.forward) < 1f);
        Assert.True(arrow.forward.y > 0.4f);
        Assert.Equal(50, Health("Dwarf"));
    }

    [Fact]
    public void KillingBothEnemiesWithTheBowWinsTheGame()
    {
        using var s = Game();
        // Six hits of 10 kill the 60-health dwarf; after moving and turning by -108.4, four shots
        // take the goblin's 40 and win.
        s.Run(new[] { "tap 2" }.Concat(Enumerable.Repeat(Shot, 6).SelectMany(x => x)).ToArray());
        s.Run("wait 2");
        Assert.Null(Object.FindObjectOfType<Dwarf>());
        s.Run("press a", "wait 2", "release a", "press w", "wait 1", "release w", "look -108.4 0", "wait 0.1");
        string won = s.Run(Enumerable.Repeat(Shot, 4).SelectMany(x => x).Concat(new[] { "wait 2", "show Canvas" }).ToArray());
        Assert.Contains("♪ MainCamera: Win", won);
        Assert.Contains("WinPanel", won);
    }
}
