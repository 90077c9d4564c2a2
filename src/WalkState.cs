/*
 * Walking state: it applies WalkSpeed and mirrors IsWalking into the animator. Because IsRunning
 * stays set during movement, it returns to Run only after walk is toggled off, and ExitState
 * refreshes the animator flag before switching.
 */
using UnityEngine;

public class WalkState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.SpeedModifier = movement.WalkSpeed;
        movement.Animator.SetBool(AnimatorParams.IsWalk, movement.IsWalking);
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.MoveDirection.magnitude < 0.1f)
        {
            ExitState(movement, movement.Idle);
        }
        else if (movement.IsRunning && !movement.IsWalking)
        {
            ExitState(movement, movement.Run);
        }
        else if (movement.IsSprinting) 
        {
            ExitState(movement, movement.Sprint);
        }
        else if (movement.IsCrouching) 
        {
            // This path calls ChangeState directly, so the animator's IsWalk value is left as it
            // was.
            movement.ChangeState(movement.Crouch);
        }
        else if (movement.IsJumping)
        {
            ExitState(movement, movement.Jump);
        }

        if (movement.IsGrounded()) 
        {
            movement.IsFalling = false;
        }
    }
    private void ExitState(PlayerGeneral movement, PlayerBase state)
    {
        movement.Animator.SetBool(AnimatorParams.IsWalk, movement.IsWalking);
        movement.ChangeState(state);
    }
}
