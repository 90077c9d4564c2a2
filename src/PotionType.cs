/*
 * Lists the two potion kinds, health and damage, which match the two effect methods of
 * IApplyEffect.
 */
using UnityEngine;

public enum PotionType 
{ Health, Damage }
