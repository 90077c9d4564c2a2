/*
 * Drives the game scene through Session commands and checks enemy and player behaviour from the
 * printed sound lines, the shown UI text and the objects left in the scene. Each test boots its
 * own session from the menu, so health, enemies and time scale start anew, while Game(freshPrefs:
 * false) keeps the saved win and loss counts across sessions. Where only the result of a hit
 * matters, enemy stats are loaded as resources and damaged directly, and the health bars, panels
 * and counts are checked to reflect it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class EnemyTests
{
    /// <summary>
    /// Loads an enemy's stats asset by folder and name below Characters/Enemy; the health bar test
    /// relies on TakeDamage on this object showing on that enemy's bar in the scene.
    /// </summary>
    static EnemyStats Stats(string path) => Resources.Load<EnemyStats>("Characters/Enemy/" + path);
    static EnemyStats DwarfStats => Stats("Dwarf/DwarfStats1");
    static EnemyStats GoblinStats => Stats("Goblin/GoblinStats1");

    /// <summary>
    /// Walking forward 3.3 s brings the player to the dwarf, and its reaction must sound exactly
    /// once however long the chase lasts. Each hit costs 15, so with 3 hits both the stat and the
    /// HUD must read 55.
    /// </summary>
    [Fact]
    public void DwarfSeesChasesAndHitsThePlayerDuringItsAttacksThenStopsOutOfSight()
    {
        using var s = Game();
        string chase = s.Run("press w", "wait 3.3", "release w", "wait 4");
        Assert.Equal(1, Count(chase, "♪ Player: DwarfReaction"));
        Assert.Contains("♪ Dwarf: DwarfFootstep", chase);
        int hits = Count(chase, "♪ Player: DwarfHitPlayer");
        Assert.InRange(hits, 2, 5);
        Assert.Equal(100 - 15 * hits, Object.FindObjectOfType<PlayerStats>().CharacterHealth);
        Assert.Contains($"text \"Health: {100 - 15 * hits}\"", s.Run("show Canvas/HealthText"));

        // Sprinting backward for 3 s leaves the dwarf's sight; the 0.5 s wait lets it settle
        // before its position is taken, and in the next second it must neither step nor move.
        s.Run("press leftShift", "press s", "wait 3", "release s", "release leftShift", "wait 0.5");
        var dwarf = Object.FindObjectOfType<Dwarf>().transform.position;
        Assert.DoesNotContain("DwarfFootstep", s.Run("wait 1"));
        Assert.Equal(dwarf, Object.FindObjectOfType<Dwarf>().transform.position);
    }

    [Fact]
    public void DwarfSeesOnlyStrictlyWithinItsViewDistance()
    {
        using var s = Game();
        // The two placements are 0.1 apart along z and only the second may trigger the reaction,
        // which pins the edge of the sight check between them.
        PlayerBody.position = new Vector3(0, 0, 12);
        Assert.DoesNotContain("DwarfReaction", s.Run("wait 0.5"));
        PlayerBody.position = new Vector3(0, 0, 12.1f);
        Assert.Contains("DwarfReaction", s.Run("wait 0.5"));
    }

    [Fact]
    public void GoblinCannotSeeThroughTheWallButShootsWhenInView()
    {
        using (var s = Game())
        {
            // Walking left for 2 s and waiting 6 keeps the goblin silent, the wall blocking its
            // view; one second forward then brings the player into view.
            Assert.DoesNotContain("Goblin", s.Run("press a", "wait 2", "release a", "wait 6"));
            string shots = s.Run("press w", "wait 1", "release w", "wait 5");
            Assert.Contains("♪ Goblin: GoblinReaction", shots);
            Assert.Contains("♪ Goblin: GoblinShootArrow", shots);
            // The hit and the voice must be adjacent lines; carriage returns are stripped so the
            // check holds with either line ending. One arrow costs 10, taking 100 to 90.
            Assert.Contains("♪ Player: Hit\n♪ Player: HitVoice", shots.Replace("\r", ""));
            Assert.Equal(90, Object.FindObjectOfType<PlayerStats>().CharacterHealth);
        }
        using (var s = Game())
        {
            // In front of the wall, which is then behind the player.
            PlayerBody.position = new Vector3(-15, 0, 0);
            Assert.Contains("♪ Goblin: GoblinReaction", s.Run("wait 0.5"));
        }
    }

    [Fact]
    public void GoblinArrowThatMissesIsGoneThreeSecondsLater()
    {
        using var s = Game();
        s.Run("press a", "wait 2", "release a", "press w", "wait 1", "release w");
        // Polls in 0.02 s steps until the goblin's shown state contains L0:Shoot, so the dodge
        // below starts at a known point of the shot rather than at a fixed time.
        while (!s.Run("wait 0.02", "show Goblin").Contains("L0:Shoot")) { }
        // Stepping forward 0.6 s, starting 0.7 s after the shot begins, leaves the arrow's path:
        // one arrow must exist, health stays 100, and 3 s later no arrow is left.
        s.Run("wait 0.7", "press w", "wait 0.6", "release w");
        Assert.Single(Object.FindObjectsOfType<GoblinArrow>());
        Assert.Equal(100, Object.FindObjectOfType<PlayerStats>().CharacterHealth);
        s.Run("wait 3");
        Assert.Empty(Object.FindObjectsOfType<GoblinArrow>());
    }

    [Fact]
    public void CampFireBurnsEveryTwoSecondsWhileInsideAndNeedHealPlaysOnce()
    {
        using (var s = Game())
        {
            // The 6.5 s from entering the fire give 3 hits of 10, taking 100 to 70.
            string burn = s.Run("press d", "wait 1.5", "release d", "wait 5");
            Assert.Equal(3, Count(burn, "♪ Player: HitVoice"));
            Assert.Equal(70, Object.FindObjectOfType<PlayerStats>().CharacterHealth);
            // Moving on right for 1 s leaves the fire, so no hit may sound in the following 4 s.
            Assert.DoesNotContain("HitVoice", s.Run("press d", "wait 1", "release d", "wait 4"));
            // NeedHeal must be heard exactly once across the following 10 s, however many hits
            // they bring.
            string low = s.Run("press a", "wait 1", "release a", "wait 9");
            Assert.Equal(1, Count(low, "♪ Player: NeedHeal"));
        }
        using (var s = Game())
        {
            // Out and back in within the interval: still one hit every two seconds.
            string burn = s.Run("press d", "wait 1.5", "release d", "press d", "wait 0.5", "release d",
                "press a", "wait 0.5", "release a", "wait 2.5");
            Assert.Equal(2, Count(burn, "♪ Player: HitVoice"));
            Assert.Equal(80, Object.FindObjectOfType<PlayerStats>().CharacterHealth);
        }
    }

    [Fact]
    public void HealthBarsFollowHealthAndADeadEnemyPlaysItsDeathThenIsRemoved()
    {
        using var s = Game();
        // 20 damage on the dwarf's asset shows as 40/60 after 0.1 s, while the goblin's bar stays
        // at its full 40/40.
        DwarfStats.TakeDamage(20);
        Assert.Contains("slider 40/60", s.Run("wait 0.1", "show Dwarf/HealthBar"));
        Assert.Contains("slider 40/40", s.Run("show Goblin/HealthBar"));
        // Overkill damage plays the death sound at once, yet the dwarf stays for its death and is
        // removed within the next 1.5 s, leaving the player one enemy.
        DwarfStats.TakeDamage(100);
        Assert.Contains("♪ Dwarf: DwarfDied", s.Run("wait 0.2"));
        Assert.NotNull(Object.FindObjectOfType<Dwarf>());
        s.Run("wait 1.5");
        Assert.Null(Object.FindObjectOfType<Dwarf>());
        Assert.Single(Object.FindObjectOfType<Player>().Enemies);
    }

    [Fact]
    public void PlayerAtZeroHealthLosesOnceAndTheCountPersists()
    {
        using (var s = Game())
        {
            // 1.5 s into the fire and 19 s of waiting bring health to zero; the loss sound must
            // play once though the wait goes on well after.
            string lost = s.Run("press d", "wait 1.5", "release d", "wait 19");
            Assert.Equal(1, Count(lost, "♪ MainCamera: Loss"));
            Assert.Contains("♪ Player: PlayerDied", lost);
            string panel = s.Run("show Canvas");
            Assert.Contains("LosePanel", panel);
            Assert.Contains("text \"Losses: 1\"", panel);
            Assert.Contains("cursor None visible", panel);
            Assert.Contains("timeScale 0", panel);
            // With time stopped after the loss, pressing a neither moves the player nor prints the
            // checked text, and the count is saved under LossCount.
            float x = PlayerBody.position.x;
            Assert.DoesNotContain("AUe", s.Run("press a", "wait 1", "release a", "wait 3"));
            Assert.Equal(x, PlayerBody.position.x);
            Assert.Equal(1, PlayerPrefs.GetInt("LossCount"));
            s.Run("click LosePanel/MainMenu");
            Assert.Equal("MainMenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
        // Keeping the prefs file shows the saved count of 1 in a new session; losing again and
        // restarting raises it to 2 and resets health and time scale.
        using (var s = Game(freshPrefs: false))
        {
            Assert.Contains("text \"Losses: 1\"", s.Run("show Canvas/FinishGame"));
            s.Run("press d", "wait 1.5", "release d", "wait 19", "click LosePanel/Restart", "wait 0.1");
            Assert.Contains("text \"Losses: 2\"", s.Run("show Canvas/FinishGame"));
            string restarted = s.Run("show Canvas/HealthText");
            Assert.Contains("text \"Health: 100\"", restarted);
            Assert.Contains("timeScale 1", restarted);
        }
    }

    [Fact]
    public void KillingBothEnemiesWinsFreezesTimeAndCountsTheWin()
    {
        using var s = Game();
        // Killing both enemies through their assets wins within 2 s; Restart brings back both
        // enemies and normal time while the saved win count stays 1.
        DwarfStats.TakeDamage(100);
        GoblinStats.TakeDamage(100);
        string won = s.Run("wait 2");
        Assert.Equal(1, Count(won, "♪ MainCamera: Win"));
        string shown = s.Run("wait 1", "show");
        Assert.Contains("timeScale 0 cursor None visible", shown);
        Assert.Contains("WinPanel", shown);
        Assert.Contains("text \"Wins: 1\"", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("WinCount"));
        s.Run("click WinPanel/Restart", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Object.FindObjectOfType<Player>().Enemies.Count);
        Assert.Contains("text \"Wins: 1\"", s.Run("show Canvas/FinishGame"));
    }

    [Fact]
    public void StatRulesDamageHealingAndBonuses()
    {
        using var s = Game();
        var stats = Object.FindObjectOfType<PlayerStats>();
        // 100 - 30 + 20 = 90, a further 30 is capped at 100, and 100 damage stops at 0 rather than
        // going below.
        stats.TakeDamage(30);
        stats.IncreaseHealth(20);
        Assert.Equal(90, stats.CharacterHealth);
        stats.IncreaseHealth(30);
        Assert.Equal(100, stats.CharacterHealth);
        stats.TakeDamage(100);
        Assert.Equal(0, stats.CharacterHealth);

        // Arming with a bonus of 10 on base 5 gives 15; unarming keeps an increased bonus (5 + 10
        // = 15) and falls back to 5 once it is decreased again.
        stats.ArmedDamage(10);
        Assert.Equal(15, stats.CharacterDamage);
        stats.IncreaseDamage(10);
        stats.UnarmedDamage();
        Assert.Equal(15, stats.CharacterDamage);
        stats.DecreaseDamage(10);
        stats.UnarmedDamage();
        Assert.Equal(5, stats.CharacterDamage);
    }
}
