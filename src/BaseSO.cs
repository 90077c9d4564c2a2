/*
 * Abstract ScriptableObject base that holds runtime stats (health, damage, speed, max health and
 * race), which only subclasses can write.
 */
using UnityEngine;

public abstract class BaseSO : ScriptableObject
{
    /// <summary>
    /// Varies for each character.
    /// </summary>
    public int Health { get; protected set; }

    public int Damage { get; protected set; }   

    public float Speed { get; protected set; }

    public int MaxHealth { get; protected set; }

    public RaceType Race { get; protected set; }

    protected BaseSO() { }            
}
