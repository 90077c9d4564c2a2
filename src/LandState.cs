/*
 * Landing state that marks the animator as grounded. While IsLanding holds, it routes to Crouch,
 * Idle, Sprint, Run or Walk in that order of priority; moving with none of the movement flags set
 * keeps it here.
 */
using UnityEngine;

public class LandState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        // PlayerGeneral.Update rewrites IsGrounded from the ground check every frame, so this
        // value lasts only until then.
        movement.Animator.SetBool(AnimatorParams.IsGrounded, movement.IsLanding);
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.IsLanding)
        {
            if (movement.IsCrouching)
            {
                movement.ChangeState(movement.Crouch);
            }
            else if (movement.MoveDirection.magnitude < 0.1f)
            {
                movement.ChangeState(movement.Idle);
            }
            else if (movement.IsSprinting)
            {
                movement.ChangeState(movement.Sprint);
            }
            else if (movement.IsRunning)
            {
                movement.ChangeState(movement.Run);
            }
            else if (movement.IsWalking)
            {
                movement.ChangeState(movement.Walk);
            }
        }
        
        if (movement.IsGrounded())
        {
            SetFalling(movement);
        }
    }
    
    private void SetFalling(PlayerGeneral movement)
    {
        movement.IsFalling = false;
        movement.Animator.SetBool(AnimatorParams.IsFalling, movement.IsFalling);
    }
}
