/*
 * Stat asset whose private serialized fields hold the live values. Damage, healing and weapon
 * changes all edit those fields, and the Character* getters read them back. Initialize copies the
 * fields into the inherited BaseSO properties once, then refills health and sets a base damage of
 * 5. Later changes are not mirrored into those properties. Because it is a ScriptableObject, every
 * component that references the same asset reads and writes the same numbers.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Character Stats", menuName = "CharacterStats/Default")]
[System.Serializable]
public class CharacterStats : BaseSO
{
    [SerializeField] private int _health;
    [SerializeField] private int _damage;
    [SerializeField] private int _speed;
    [SerializeField] private int _maxHealth;
    [SerializeField] private RaceType _race;

    protected int _defaultDamage;

    public int CharacterHealth => _health;
    public int CharacterDamage => _damage;
    public int CharacterSpeed => _speed;
    public int CharacterMaxHealth => _maxHealth;
    public RaceType CharacterRace => _race;

    public void Initialize()
    {
        // The inherited properties take the values before health is refilled, so Health can be
        // below MaxHealth after Initialize.
        Health = _health;
        Damage = _damage;
        Speed = _speed;
        MaxHealth = _maxHealth;
        Race = _race;
        // Refills health so every Initialize starts the character at full health, whatever the
        // asset held.
        _health = _maxHealth;
        // Base value for ArmedDamage and UnarmedDamage; it is reset to 5 on every Initialize.
        _defaultDamage = 5;
    }

    public void TakeDamage(int damage)
    {
        // Exactly zero counts as death. With 10 health, 10 or 15 damage sets health to 0 and calls
        // Die, while 4 damage leaves 6.
        if(_health - damage <= 0)
        {
            _health = 0;
            Die();
        }else
        {
            _health -= damage;
        }
    }
    public void IncreaseHealth(int health)
    {
        // Caps at _maxHealth: with 80 of 100, a heal of 30 gives 100 rather than 110.
        if (_health + health > _maxHealth)
        {
           _health = _maxHealth;
        }else
        {
           _health += health;
        }

        if(_health >= _maxHealth)
        {
            _health = _maxHealth;
        }
    }

    public void IncreaseDamage(int damage)
    {
        _defaultDamage += damage;
    }

    public void DecreaseDamage(int damage)
    {
        // The reduction applies only while the current damage is above zero.
        if(_damage > 0)
        {
            _defaultDamage -= damage;
        }
    }

    public void ArmedDamage(int damage)
    {
        // Weapon damage stacks on the base: a weapon worth 10 with the base of 5 gives 15.
        _damage = damage + _defaultDamage;
    }

    public void UnarmedDamage()
    {
        // Drops any weapon bonus, leaving only the base value.
        _damage = _defaultDamage;
    }

    public void Die()
    {
        Debug.Log("Died");
    }
}
