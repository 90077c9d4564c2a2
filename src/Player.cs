/*
 * Game-level player controller: it loads the stats asset and collects every Enemy in the scene.
 * Each frame it refreshes the health and damage text, plays a one-time low-health cue, checks for
 * death and victory, and shows or hides the pause menu from PlayerGeneral's flag. Enemies leave
 * the list through DecreaseEnemyCount, and an empty list freezes time and shows the win screen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] private PlayerStats _stats;
    [SerializeField] private PlayerCombat _combat;
    [SerializeField] private PlayerGeneral _playerGeneral;
    [SerializeField] private PlayerAim _playerAim;
    [SerializeField] private PlayerSounds _playerSounds;
    
    [SerializeField] private Inventory _inventory;
    
    [SerializeField] private GameObject _LosingGameUI;
    [SerializeField] private GameObject _winningGameUI;
    [SerializeField] private GameObject _gameMenuUI;

    [SerializeField] private TMP_Text _playerHealthText;
    [SerializeField] private TMP_Text _playerDamageText;
    [SerializeField] private List<Enemy> _enemies = new List<Enemy>();
    
    private bool _needHeal;
    private bool _isDead;
    private bool _isWin;

    public List<Enemy> Enemies => _enemies;
    
    private void Awake()
    {
        // Overrides any inspector value with the asset from Resources; Initialize runs before
        // Update reads health and damage.
        _stats = Resources.Load<PlayerStats>("Characters/Player/PlayerStats");
        _stats.Initialize();
        // Gathered once in Awake; a scene that starts with no enemies is won on the first frame.
        _enemies = new List<Enemy>(FindObjectsOfType<Enemy>());
        
        _playerSounds = GetComponent<PlayerSounds>();
        _playerGeneral = GetComponent<PlayerGeneral>();
        _playerAim = GetComponent<PlayerAim>();

        // Time.timeScale is global and survives scene loads, so a scene started after a win or a
        // paused menu would otherwise stay frozen.
        Time.timeScale = 1f;
    }
    
    private void Update()
    {
        _playerHealthText.text = $"Health: {_stats.CharacterHealth}";
        _playerDamageText.text = $"Damage: {_stats.CharacterDamage}";
        
        LowHealthSound();
        PlayerIsDead();
        WinGameUI();

        if (!_playerGeneral.IsArmed)
        {
            _stats.UnarmedDamage();
        }

        if (_playerGeneral.IsMenu)
        {
            _gameMenuUI.SetActive(true);
        }
        else
        {
            _gameMenuUI.SetActive(false);
        }
    }

    public void FreezeGame()
    {
        Time.timeScale = 0;
    }
    
    public bool WinGameUI()
    {
        if (_enemies.Count == 0)
        {
            _isWin = true;

            _winningGameUI.SetActive(true);
            Time.timeScale = 0;

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            
        }
        return _isWin;
    }

    private void LowHealthSound()
    {
        // Plays once when health drops under 30 and rearms only above 30; at exactly 30 the flag
        // keeps its value.
        if (_stats.CharacterHealth < 30 && !_needHeal)
        {
            _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.NeedHealSound);
            _needHeal = true;
        }

        if (_stats.CharacterHealth > 30)
        {
            _needHeal = false;
        }
    }
    
    public bool PlayerIsDead()
    {
        if (_stats.CharacterHealth <= 0 && !_isDead)
        {
            _playerGeneral.Animator.SetTrigger(AnimatorParams.IsDead);
            _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.DiedSound);
            _isDead = true;
        }

        // Unlike the sound and trigger above, this part repeats every frame while health is zero
        // or less, keeping movement and aim disabled.
        if (_stats.CharacterHealth <= 0)
        {
            _playerGeneral.enabled = false;
            _playerAim.enabled = false;

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            
            _LosingGameUI.SetActive(true);

        }

        return _isDead;
    }

    public void DecreaseEnemyCount(Enemy enemy)
    {
        _enemies.Remove(enemy);
    }
    
}
