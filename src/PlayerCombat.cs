/*
 * Weapon handling and sword combos: each frame it parents the sword and bow to hand or holster
 * anchors according to PlayerGeneral's flags. It sets animator layer weights (layer 2 for the
 * sword, layer 1 for the bow) and plays an equip sound once per equip. A sword attack swaps in the
 * next AttackSO controller and replays the same state, while ExitAttack and EndCombo reset the
 * combo after a pause.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    [SerializeField] private PlayerStats _playerStats;
    [SerializeField] private PlayerGeneral _playerGeneral;
    [SerializeField] private PlayerSounds _playerSounds;
    
    [SerializeField] private Animator _animator;
    [SerializeField] private List<AttackSO> _combo;

    [SerializeField] private Sword _sword;
    [SerializeField] private Transform _handSwordPosition;
    [SerializeField] private Transform _defaultSwordPosition;

    [SerializeField] private Bow _bow;
    [SerializeField] private Transform _handBowPosition;
    [SerializeField] private Transform _defaultBowPosition;
    private float _lastTimeClicked;
    private float _lastComboEnd;
    private int _comboElementCounter;

    /// <summary>
    /// Serialized, so its starting value comes from the inspector; PlayerGeneral clears it while
    /// the inventory is open and sets it when the inventory closes.
    /// </summary>
    public bool CanAttack;
    private bool _swordTaken;
    private bool _bowTaken;
    private void Awake()
    {
        _playerGeneral= GetComponent<PlayerGeneral>();
        _animator = GetComponent<Animator>();
        _playerSounds = GetComponent<PlayerSounds>();
        
        // Each tagged anchor must exist in the scene, or the GetComponent call fails.
        _handBowPosition = GameObject.FindGameObjectWithTag(Tags.BowPositionEquiped).GetComponent<Transform>();
        _defaultBowPosition = GameObject.FindGameObjectWithTag(Tags.BowPositionDefault).GetComponent<Transform>();

        _handSwordPosition = GameObject.FindGameObjectWithTag(Tags.SwordPositionEquiped).GetComponent<Transform>();
        _defaultSwordPosition = GameObject.FindGameObjectWithTag(Tags.SwordPositionDefault).GetComponent<Transform>();
    }

    private void Update()
    {
        GetWeaponInHand();
        
        if (_playerGeneral.IsSworded)
        {
            _playerGeneral.Animator.SetLayerWeight(1, 0);
            _playerGeneral.Animator.SetLayerWeight(2, 1);
            
            if(!_swordTaken)
            {
                _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.EquipSwordSound);
                _swordTaken = true;
            }
        }
        else
        {
            _playerGeneral.Animator.SetLayerWeight(2, 0);
            _swordTaken = false;
        }
        if (_playerGeneral.IsBowed) 
        {
            _playerGeneral.Animator.SetLayerWeight(1, 1);
            _playerGeneral.Animator.SetLayerWeight(2, 0);

            if (!_bowTaken)
            {
                _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.EquipBowSound);
                _bowTaken = true;
            }
        }
        else
        {
            _bowTaken = false;
        }

        if (_playerGeneral.Attacking && _playerGeneral.IsSworded && CanAttack)
        {
            Attack();
        }
        
        ExitAttack();
    }

    private void Attack()
    {
        // Consumes the click: a click rejected by the timing checks below is dropped, not queued.
        _playerGeneral.Attacking = false;
        _sword.HasAttack = false;
        // The 0.2 s gap follows EndCombo. The counter test holds because the counter wraps before
        // reaching _combo.Count, and _combo must have at least one entry.
        if (Time.time - _lastComboEnd > 0.2f && _comboElementCounter <= _combo.Count)
        {
            // Stops a pending reset from clearing the counter in the middle of a combo.
            CancelInvoke("EndCombo");
            
            if (Time.time - _lastTimeClicked >= 0.8f)
            {
                // Each entry's AnimatorOV decides which clip the shared "Hit1" state on layer 2
                // plays.
                _animator.runtimeAnimatorController =_combo[_comboElementCounter].AnimatorOV;
                _animator.Play("Hit1",2, 0);
                _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.AudioHitClips[1]);
                // HitsVoiceSounds is indexed like _combo and needs at least as many entries;
                // AudioHitClips needs at least two.
                _playerSounds.AudioSourceGeneral.PlayOneShot(_playerSounds.HitsVoiceSounds[_comboElementCounter]);
                _comboElementCounter++;
                _lastTimeClicked = Time.time;

                // With three entries, hits use indices 0, 1 and 2, then the counter wraps to 0.
                if (_comboElementCounter >= _combo.Count)
                {
                    _comboElementCounter = 0;
                }
            }
                
        }    
    }

    public void ShootArrow()
    {
        _bow.ShootArrow();
    }
    
    private void ExitAttack()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.4f)
        {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                // Checked every frame, so each frame past 40% of an Attack-tagged layer-0 state
                // schedules another EndCombo one second later.
                Invoke("EndCombo", 1);
            }
        }
    }
    private void EndCombo()
    {
        _comboElementCounter = 0;
        _lastComboEnd = Time.time;
    }
    
    private void GetWeaponInHand()
    {
        if (_playerGeneral.IsSworded)
        {
            // Passing false keeps the local offset, so the weapon snaps to the anchor's pose.
            _sword.transform.SetParent(_handSwordPosition, false);
        }
        else if (!_playerGeneral.IsSworded)
        {
            _sword.transform.SetParent(_defaultSwordPosition, false);
        }

        if (_playerGeneral.IsBowed)
        {
            _bow.transform.SetParent(_handBowPosition, false);
        }
        else if(!_playerGeneral.IsBowed)
        {
            _bow.transform.SetParent(_defaultBowPosition, false);
        }
    }
}
