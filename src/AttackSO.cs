/*
 * Asset holding one AnimatorOverrideController, exposed read-only, for a normal attack.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Attacks/Normal Attack")]
public class AttackSO : ScriptableObject
{
    [SerializeField] private AnimatorOverrideController _animatorOV;

    public AnimatorOverrideController AnimatorOV => _animatorOV;
}
