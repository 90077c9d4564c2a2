/*
 * Holds the animator parameter names as shared static strings, so callers pass these fields to
 * Animator setters and getters instead of repeating literals; a mistyped literal elsewhere would
 * address a parameter that does not exist.
 */
using UnityEngine;

public class AnimatorParams
{
    public static readonly string VelocityHorizontal = "VelocityHorizontal";
    public static readonly string VelocityVertical = "VelocityVertical";
    public static readonly string VelocityJump = "VelocityJump";
    public static readonly string IsWalk = "IsWalk";
    public static readonly string IsSprint = "IsSprint";
    public static readonly string IsCrouch = "IsCrouch";
    public static readonly string IsRunning = "IsRunning";
    public static readonly string IsJumping = "IsJumping";
    public static readonly string IsFalling = "IsFalling";
    public static readonly string IsGrounded = "IsGrounded";
    public static readonly string IsDead = "IsDead";
    public static readonly string IsSworded = "IsSworded";
    public static readonly string Aiming = "Aiming";
    public static readonly string AfterShot = "AfterShot";
    public static readonly string Release = "Release";
    /// <summary>
    /// The field name differs from its value: code that uses Attack drives the parameter named
    /// IsAttacking.
    /// </summary>
    public static readonly string Attack = "IsAttacking";
}
