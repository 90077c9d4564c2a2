// The host's part: the game scene. The player with its weapons and camera points, the main and
// virtual cameras, the dwarf and the goblin out of sight, the wall, pickups, the camp fire, the HUD,
// the inventory, the menu, lose and win panels, and the animator controllers. Serialized fields the
// scripts leave to the inspector are set here; stat fields use the assets the scripts load.
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static SceneKit;

public static class GameScene
{
    const int IgnoreRaycast = 2, Ground = 8, Obstacle = 9;

    public static void Build()
    {
        var playerStats = Resources.Load<PlayerStats>("Characters/Player/PlayerStats");
        var dwarfStats = Resources.Load<EnemyStats>("Characters/Enemy/Dwarf/DwarfStats1");
        var goblinStats = Resources.Load<EnemyStats>("Characters/Enemy/Goblin/GoblinStats1");

        var healthPotion = Asset<HealthPotionSO>("HealthPotion").Set("_type", ItemTypes.Potion)
            .Set("_uiIcon", new Sprite("HealthPotionIcon")).Set("_typePotion", PotionType.Health).Set("_healthBonusApplied", 30);
        var damagePotion = Asset<DamagePotionSO>("DamagePotion").Set("_type", ItemTypes.Potion)
            .Set("_uiIcon", new Sprite("DamagePotionIcon")).Set("_typePotion", PotionType.Damage).Set("_damageBonusApplied", 10);
        var swordItem = Asset<WeaponItem>("Sword").Set("_type", ItemTypes.Weapon)
            .Set("_uiIcon", new Sprite("SwordIcon")).Set("_weaponType", WeaponType.Sword).Set("_damageIncreased", 10);
        var bowItem = Asset<WeaponItem>("Bow").Set("_type", ItemTypes.Weapon)
            .Set("_uiIcon", new Sprite("BowIcon")).Set("_weaponType", WeaponType.Bow).Set("_damageIncreased", 5);

        // Cameras.
        var mainCamera = Make("MainCamera", at: new Vector3(0.5f, 1.7f, -2.5f), tag: "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        var virtualCamera = Make("VirtualCamera").AddComponent<CinemachineVirtualCamera>();

        Box(Make("Ground", layer: Ground), new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

        // The Potions object whose effects outlive the picked-up ones.
        Make("Potion", at: new Vector3(10, 0.5f, -10), layer: IgnoreRaycast).AddComponent<Potions>().Set("_playerStats", playerStats);

        // Player.
        var player = Make("Player", tag: Tags.Player, layer: IgnoreRaycast);
        var controller = player.AddComponent<CharacterController>();
        controller.center = new Vector3(0, 0.99f, 0);
        controller.height = 1.98f;
        controller.radius = 0.3f;
        var animator = player.AddComponent<Animator>();
        animator.runtimeAnimatorController = PlayerController();
        player.AddComponent<AudioSource>();
        var general = player.AddComponent<PlayerGeneral>();
        general.PlayerStat = playerStats;
        general.GroundMask = 1 << Ground;
        var aim = player.AddComponent<PlayerAim>();
        var combat = player.AddComponent<PlayerCombat>();
        combat.CanAttack = true;
        var sounds = player.AddComponent<PlayerSounds>()
            .Set("_footstepSounds", Clips("Footstep1", "Footstep2"))
            .Set("_landingStepSound", Clip("LandingStep")).Set("_landingVoiceSound", Clip("LandingVoice"))
            .Set("_jumpingStepSound", Clip("JumpingStep")).Set("_jumpingVoiceSound", Clip("JumpingVoice"))
            .Set("_hitsSounds", Clips("SwordSwing1", "SwordSwing2", "SwordSwing3"))
            .Set("_hitsVoiceSounds", Clips("ComboVoice1", "ComboVoice2", "ComboVoice3"))
            .Set("_drawBowSound", Clip("DrawBow")).Set("_shootArrowSound", Clip("ShootArrow"))
            .Set("_hitSound", Clip("Hit")).Set("_hitVoiceFemaleSound", Clip("HitVoice"))
            .Set("_equipBowSound", Clip("EquipBow")).Set("_equipSwordSound", Clip("EquipSword"))
            .Set("_needHealSound", Clip("NeedHeal")).Set("_pickUpPotionSound", Clip("PickUpPotion")).Set("_diedSound", Clip("PlayerDied"));
        var playerScript = player.AddComponent<Player>().Set("_stats", playerStats);

        var p = player.transform;
        Make("GroundCheck", p, tag: Tags.GroundCheck, layer: IgnoreRaycast);
        var followDefault = Make("PositionDefault", p, new Vector3(0.5f, 1.7f, -2.5f), Tags.PositionDefault, IgnoreRaycast).transform;
        var followBowed = Make("PositionBowed", p, new Vector3(0.25f, 1.6f, -1.2f), Tags.PositionBowed, IgnoreRaycast).transform;
        var swordBack = Make("SwordPositionDefault", p, new Vector3(0, 1.3f, -0.25f), Tags.SwordPositionDefault, IgnoreRaycast).transform;
        Make("SwordPositionEquiped", p, new Vector3(0.35f, 1f, 0.3f), Tags.SwordPositionEquiped, IgnoreRaycast);
        var bowBack = Make("BowPositionDefault", p, new Vector3(-0.1f, 1.3f, -0.25f), Tags.BowPositionDefault, IgnoreRaycast).transform;
        Make("BowPositionEquiped", p, new Vector3(-0.35f, 1.2f, 0.3f), Tags.BowPositionEquiped, IgnoreRaycast);

        var swordObject = Make("Sword", swordBack, tag: Tags.Sword, layer: IgnoreRaycast);
        var sword = swordObject.AddComponent<Sword>().Set("_sword", swordItem).Set("_playerStats", playerStats);
        Box(swordObject, new Vector3(0, 0, 0.3f), new Vector3(0.1f, 0.1f, 0.6f), trigger: true);

        var arrowPrefab = Projectile("Arrow", 0.6f);
        arrowPrefab.AddComponent<Arrow>().Set("_playerStats", playerStats);

        var bowObject = Make("Bow", bowBack, tag: Tags.Bow, layer: IgnoreRaycast);
        var firePoint = Make("FirePoint", bowObject.transform, new Vector3(0, 0, 0.5f), layer: IgnoreRaycast).transform;
        var bow = bowObject.AddComponent<Bow>().Set("_playerStats", playerStats).Set("_bow", bowItem)
            .Set("_arrowPrefab", arrowPrefab).Set("_firePoint", firePoint).Set("_virtualCamera", virtualCamera);

        virtualCamera.Follow = virtualCamera.LookAt = followDefault;
        aim.yAxis = new AxisState { m_MinValue = -90, m_MaxValue = 90, m_MaxSpeed = 50, m_InputAxisName = "Mouse Y" };
        aim.Set("xAxis", new AxisState { m_MinValue = -180, m_MaxValue = 180, m_MaxSpeed = 50, m_InputAxisName = "Mouse X", m_Wrap = true })
            .Set("_cameraFollowPosition", followDefault).Set("_cameraFollowPositionBowed", followBowed).Set("_bow", bow);
        var combo = new List<AttackSO>();
        for (int i = 1; i <= 3; i++)
            combo.Add(Asset<AttackSO>("Attack" + i).Set("_animatorOV", new AnimatorOverrideController(animator.runtimeAnimatorController)));
        combat.Set("_playerStats", playerStats).Set("_combo", combo).Set("_sword", sword).Set("_bow", bow);

        Make("CameraRig", at: new Vector3(0, 0, 0)).AddComponent<CameraRig>();
        Make("CameraFollow", at: new Vector3(0, 2, -4)).AddComponent<camera_follow>().charRoot = player;

        // Enemies, out of sight at the start.
        var enemySoundsOf = new Dictionary<GameObject, EnemySounds>();
        var dwarf = Enemy("Dwarf", new Vector3(0, 0, 20), new Vector3(0.8f, 1.8f, 0.8f), dwarfStats, DwarfController());
        dwarf.AddComponent<Dwarf>().Set("_index", "1").Set("_enemySounds", dwarf.GetComponent<EnemySounds>());
        dwarf.AddComponent<DwarfAttacking>().Set("_enemyStats", dwarfStats).Set("_obstacleMask", (LayerMask)(1 << Obstacle));
        var axe = Make("Axe", dwarf.transform, new Vector3(0.35f, 1f, 0.4f));
        axe.AddComponent<Axe>().Set("_playerStats", playerStats).Set("_enemyStats", dwarfStats);
        Box(axe, new Vector3(0, 0, 0.25f), new Vector3(0.1f, 0.1f, 0.5f), trigger: true);

        var goblinArrow = Projectile("GoblinArrow", 0.5f);
        goblinArrow.AddComponent<GoblinArrow>().Set("_stats", playerStats).Set("_enemyStats", goblinStats);
        var goblin = Enemy("Goblin", new Vector3(-20, 0, 0), new Vector3(0.7f, 1.6f, 0.7f), goblinStats, GoblinController());
        goblin.AddComponent<Goblin>().Set("_index", "1");
        goblin.AddComponent<GoblinAttacking>().Set("_enemyStats", goblinStats).Set("_obstacleMask", (LayerMask)(1 << Obstacle))
            .Set("_arrowPrefab", goblinArrow);
        Make("positionShoot", goblin.transform, new Vector3(0, 1f, 0.2f)).AddComponent<PositionShoot>();

        var wall = Make("Wall", at: new Vector3(-12, 1.5f, 0), layer: Obstacle);
        Box(wall, Vector3.zero, new Vector3(0.5f, 4, 4));
        wall.AddComponent<Borders>();

        // Pickups and the camp fire.
        Pickup("HealthPotion1", new Vector3(0, 0.5f, -3), healthPotion, playerStats);
        Pickup("HealthPotion2", new Vector3(0, 0.5f, -5), healthPotion, playerStats);
        Pickup("DamagePotion", new Vector3(0, 0.5f, -7), damagePotion, playerStats);
        Pickup("SwordPickup", new Vector3(-3, 0.5f, -3), swordItem, null);
        var fire = Make("CampFire", at: new Vector3(6, 0, 0), layer: IgnoreRaycast);
        Box(fire, new Vector3(0, 0.5f, 0), new Vector3(1.5f, 1, 1.5f), trigger: true);
        fire.AddComponent<CampFireScript>().Set("_playerStats", playerStats);

        // UI.
        var canvas = Make("Canvas").transform;
        var healthText = Text("HealthText", canvas, "");
        var damageText = Text("DamageText", canvas, "");
        var timer = Text("DamageTimer", canvas, "");
        timer.enabled = false;
        timer.gameObject.tag = Tags.DamageTimer;
        timer.gameObject.AddComponent<UIDamageFind>();
        var crosshair = Make("Crosshair", canvas);
        crosshair.AddComponent<Image>();
        crosshair.SetActive(false);
        bow.Set("_crosshair", crosshair);

        var inventoryPanel = Make("InventoryPanel", canvas, tag: Tags.Inventory);
        var container = Make("Container", inventoryPanel.transform).transform;
        var inventory = inventoryPanel.AddComponent<Inventory>();
        inventory._items = new List<AssetItem>();
        inventory.Set("_inventoryCellTemplate", CellPrefab()).Set("_container", container).Set("_playerInventory", general);

        var menu = Panel("MenuPanel", canvas, null);
        var lose = Panel("LosePanel", canvas, "You lose");
        lose.transform.Find("Message").gameObject.AddComponent<TextLosingFinder>();
        var win = Panel("WinPanel", canvas, "You win");
        win.transform.Find("Message").gameObject.AddComponent<TextWinningFinder>();

        var finish = Make("FinishGame", canvas);
        finish.AddComponent<FinishGame>().Set("_winText", Text("WinCount", finish.transform, ""))
            .Set("_lossText", Text("LossCount", finish.transform, "")).Set("_winSound", Clip("Win")).Set("_lossSound", Clip("Loss"));

        playerScript.Set("_combat", combat).Set("_inventory", inventory).Set("_LosingGameUI", lose).Set("_winningGameUI", win)
            .Set("_gameMenuUI", menu).Set("_playerHealthText", healthText).Set("_playerDamageText", damageText);
    }

    static GameObject Enemy(string name, Vector3 at, Vector3 size, EnemyStats stats, RuntimeAnimatorController animatorController)
    {
        var enemy = Make(name, at: at, tag: Tags.Enemy);
        enemy.transform.rotation = Quaternion.LookRotation(-at);
        Box(enemy, new Vector3(0, size.y / 2, 0), size);
        enemy.AddComponent<Animator>().runtimeAnimatorController = animatorController;
        var agent = enemy.AddComponent<NavMeshAgent>();
        agent.speed = 3.5f;
        agent.stoppingDistance = 1.5f;
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<EnemySounds>().Set("_enemyStats", stats)
            .Set("_footstepSounds", Clips(name + "Footstep1", name + "Footstep2"))
            .Set("_hitSound", Clip(name + "Hit")).Set("_hitVoiceSound", Clip(name + "AttackVoice"))
            .Set("_reactionSound", Clip(name + "Reaction")).Set("_shootArrowSound", Clip(name + "ShootArrow"))
            .Set("_hitPlayerSound", Clip(name + "HitPlayer")).Set("_diedSound", Clip(name + "Died"));
        var bar = Make("HealthBar", enemy.transform, new Vector3(0, size.y + 0.4f, 0));
        bar.AddComponent<Slider>();
        bar.AddComponent<EnemyHealthBar>().Set("_enemyStats", stats);
        return enemy;
    }

    static GameObject Projectile(string name, float length)
    {
        var projectile = Make(name, layer: IgnoreRaycast).MarkAsPrefab();
        projectile.AddComponent<Rigidbody>();
        Box(projectile, Vector3.zero, new Vector3(0.1f, 0.1f, length), trigger: true);
        return projectile;
    }

    static void Pickup(string name, Vector3 at, AssetItem item, PlayerStats stats)
    {
        var pickup = Make(name, at: at, layer: IgnoreRaycast);
        Box(pickup, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), trigger: true);
        pickup.AddComponent<AddItemToInventory>().Set("_item", item);
        if (stats != null) pickup.AddComponent<Potions>().Set("_playerStats", stats);
    }

    static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.center = center;
        box.size = size;
    }

    static TMP_Text Text(string name, Transform parent, string text)
    {
        var t = Make(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>An inactive panel with HandleGameOverCanvas and its Restart, MainMenu and Quit buttons.</summary>
    static GameObject Panel(string name, Transform canvas, string message)
    {
        var panel = Make(name, canvas);
        var handler = panel.AddComponent<HandleGameOverCanvas>();
        if (message != null) Text("Message", panel.transform, message);
        Make("Restart", panel.transform).AddComponent<Button>().onClick.AddListener(handler.ResetGame);
        Make("MainMenu", panel.transform).AddComponent<Button>().onClick.AddListener(handler.ChangeToMainMenuSesion);
        Make("Quit", panel.transform).AddComponent<Button>().onClick.AddListener(handler.QuitGameButton);
        panel.SetActive(false);
        return panel;
    }

    static InventoryCell CellPrefab()
    {
        var cell = Make("InventoryCell").MarkAsPrefab();
        var script = cell.AddComponent<InventoryCell>();
        cell.AddComponent<DraggableItem>();
        var delete = Make("Delete", cell.transform).AddComponent<Button>();
        delete.onClick.AddListener(script.OnDeleteButtonClicked);
        var use = Make("Use", cell.transform).AddComponent<Button>();
        use.onClick.AddListener(script.OnUseButtonClicked);
        script.Set("_quantityField", Text("Quantity", cell.transform, "")).Set("_iconField", Make("Icon", cell.transform).AddComponent<Image>())
            .Set("_deleteButton", delete).Set("_useButton", use);
        return script;
    }

    static bool Moving(Animator a) =>
        a.GetFloat(AnimatorParams.VelocityVertical) > 0.1f || a.GetFloat(AnimatorParams.VelocityVertical) < -0.1f
        || a.GetFloat(AnimatorParams.VelocityHorizontal) > 0.1f || a.GetFloat(AnimatorParams.VelocityHorizontal) < -0.1f;

    static RuntimeAnimatorController PlayerController()
    {
        var c = new RuntimeAnimatorController();
        c.AddState("Move", loop: true, length: 0.8f, when: Moving).Event(0.2f, "PlayFootstepSound").Event(0.6f, "PlayFootstepSound");
        c.AddState("Jump", length: 0.5f, when: a => a.GetBool(AnimatorParams.IsJumping)).Event(0f, "PlayJumpingSound");
        c.AddState("Land", length: 0.3f, when: a => a.GetBool(AnimatorParams.IsGrounded) && a.GetBool(AnimatorParams.IsFalling)
            && a.GetFloat(AnimatorParams.VelocityJump) < 0f)
            .Event(0f, "PlayLandingSound");
        c.AddState("Shoot", layer: 1, length: 0.5f, when: a => a.GetBool(AnimatorParams.Release) && !a.GetBool(AnimatorParams.Aiming))
            .Event(0f, "ShootArrow").Event(0f, "PlayShootArrowSound");
        c.AddState("Hit1", layer: 2, length: 0.6f, tag: "Attack").Swing("SwordPositionEquiped", new Vector3(0, 0, 1.2f));
        c.AddState("Death", layer: 3, length: 1f, when: a => a.GetBool(AnimatorParams.IsDead)).Event(1f, "FreezeGame");
        return c;
    }

    static RuntimeAnimatorController DwarfController()
    {
        var c = new RuntimeAnimatorController();
        c.AddState("Run", loop: true, length: 0.8f, when: a => a.GetBool(AnimatorParams.IsRunning))
            .Event(0.2f, "PlayFootstepSound").Event(0.6f, "PlayFootstepSound");
        c.AddState("Attack", length: 0.8f, when: a => a.GetBool(AnimatorParams.Attack), tag: "Attack")
            .Event(0.2f, "AttackPlaySound").Swing("Axe", new Vector3(0, 0, 0.9f));
        c.AddState("Death", layer: 1, length: 1.5f, when: a => a.GetBool(AnimatorParams.IsDead)).Event(0f, "DeadPlaySound").Event(1.5f, "Dead");
        return c;
    }

    static RuntimeAnimatorController GoblinController()
    {
        var c = new RuntimeAnimatorController();
        c.AddState("Shoot", loop: true, length: 2f, when: a => a.GetBool(AnimatorParams.Attack)).Event(1f, "ShootArrow");
        c.AddState("Death", layer: 1, length: 1.2f, when: a => a.GetBool(AnimatorParams.IsDead)).Event(1.2f, "Dead");
        return c;
    }
}
