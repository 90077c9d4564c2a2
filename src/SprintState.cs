/*
 * Sprint state: it applies SprintSpeed and mirrors IsSprinting into the animator, and on leaving,
 * ExitState writes the current flag again before changing state. Releasing sprint while moving
 * returns to Run, since IsRunning stays set during movement.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SprintState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.SpeedModifier = movement.SprintSpeed;
        movement.Animator.SetBool(AnimatorParams.IsSprint, movement.IsSprinting);
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.MoveDirection.magnitude < 0.1f)
        {
            ExitState(movement, movement.Idle);
        }
        else if (movement.IsRunning && !movement.IsSprinting)
        {
            ExitState(movement, movement.Run);
        }
        else if (movement.IsWalking && !movement.IsSprinting)
        {
            // Reached only when IsRunning is false, which movement input in PlayerGeneral normally
            // prevents.
            ExitState(movement, movement.Walk);
        }
        else if (movement.IsJumping) 
        {
            ExitState(movement, movement.Jump);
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
    
    private void ExitState(PlayerGeneral movement, PlayerBase state)
    {
        // Sends the live flag, so leaving for Idle or Jump with the key still held keeps the
        // animator's IsSprint true.
        movement.Animator.SetBool(AnimatorParams.IsSprint, movement.IsSprinting);
        movement.ChangeState(state);
    }
}
