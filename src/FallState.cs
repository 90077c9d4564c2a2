/*
 * Airborne state: it shows the falling animation on entry and switches to LandState once the
 * ground check succeeds or IsLanding is already set.
 */
using UnityEngine;

public class FallState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.Animator.SetBool(AnimatorParams.IsFalling, movement.IsFalling);
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.IsGrounded())
        {
            movement.IsLanding = true;
        }

        if (movement.IsLanding)
        {
            movement.ChangeState(movement.Land);
        }
    }
}
