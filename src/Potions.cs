/*
 * Serves two roles on a potion object. Every frame it spins the object about world Y and bobs it
 * around the position captured in Start. It also applies potion effects to PlayerStats when
 * InventoryCell calls ApplyHealthEffect or ApplyDamageEffect. A health potion adds its bonus at
 * once. A damage potion adds its bonus and shows the timer text, then starts two coroutines: one
 * removes every bonus still pending after _bonusTimeApplied seconds, and the other counts the text
 * down once per second.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Potions : MonoBehaviour, IApplyEffect
{
    /// <summary>
    /// Pending reset and countdown, kept so a later damage potion can stop them; only one reset is
    /// ever pending, and it removes the bonuses of every potion it replaced.
    /// </summary>
    private Coroutine _resetEffectCoroutine;
    private Coroutine _damageTimerCoroutine;
    private int _pendingDamageBonus;

    [SerializeField]
    private float _degreesPerSecond = 15f;
    [SerializeField]
    private float _amplitude = 0.5f;
    [SerializeField]
    private float _frequency = 1f;
    [SerializeField]
    private PlayerStats _playerStats;
    [SerializeField]
    private PotionItem _item;
    [SerializeField]
    private TMP_Text _damageTimerText;

    private float _bonusTimeApplied = 10f;
    /// <summary>
    /// Resting position; the bob is added to a fresh copy of it each frame, so offsets never
    /// accumulate.
    /// </summary>
    private Vector3 _positionOffset;
    private Vector3 _temporaryOffset;
    private bool _isDamagePotionActive;
    public bool IsDamagePotionActive => _isDamagePotionActive;

    private void Awake()
    {
        // Overrides the inspector value with the text on the object that holds UIDamageFind.
        _damageTimerText = FindObjectOfType<UIDamageFind>().GetComponent<TMP_Text>();
    }

    private void Start()
    {
        _positionOffset = transform.position;
    }
    private void Update()
    {
        PotionOnGroundRotating();
    }

    public void ApplyDamageEffect(DamagePotionSO damagePotion)
    {
        _isDamagePotionActive = true;
        _damageTimerText.enabled = true;
        _playerStats.IncreaseDamage(damagePotion.DamageBonusApplied);
        _pendingDamageBonus += damagePotion.DamageBonusApplied;

        if (_resetEffectCoroutine != null)
        {
            StopCoroutine(_resetEffectCoroutine);
            StopCoroutine(_damageTimerCoroutine);
        }

        // The bonuses, flag and text now switch off _bonusTimeApplied seconds (10 by default)
        // after this potion rather than the earlier one.
        _resetEffectCoroutine = StartCoroutine(ResetDamageEffectAfterDelay(_pendingDamageBonus, _bonusTimeApplied));
        _damageTimerCoroutine = StartCoroutine(StartDamageTimer());
    }

    public void ApplyHealthEffect(HealthPotionSO healthPotion)
    {
        _playerStats.IncreaseHealth(healthPotion.HealthBonusApplied);
    }

    #region Coroutines

    private IEnumerator ResetDamageEffectAfterDelay(int damageBonus, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Reset the damage back to default.
        _playerStats.DecreaseDamage(damageBonus);
        _pendingDamageBonus = 0;
        _isDamagePotionActive = false;
        _damageTimerText.enabled = false;
    }

    private void PotionOnGroundRotating()
    {
        transform.Rotate(
            new Vector3(0f, Time.deltaTime * _degreesPerSecond, 0f),
            Space.World);

        _temporaryOffset = _positionOffset;
        // With frequency 1 the sine has a 2 s period, and amplitude 0.5 swings y between rest-0.5
        // and rest+0.5.
        _temporaryOffset.y += Mathf.Sin(Time.fixedTime * Mathf.PI * _frequency) * _amplitude;
        transform.position = _temporaryOffset;
    }

    private IEnumerator StartDamageTimer()
    {
        float timeRemaining = _bonusTimeApplied;

        // With 10 seconds it shows 10 down to 1, each for one second, then 0.
        while (timeRemaining > 0)
        {
            _damageTimerText.text = $"Damage Buff: {timeRemaining:F0}";
            yield return new WaitForSeconds(1f);
            timeRemaining--;
        }

        _damageTimerText.text = "Damage Buff: 0";
    }

    #endregion
}
