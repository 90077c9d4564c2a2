/*
 * Crouching state for the player state machine: on entry it shrinks the CharacterController to the
 * crouching height and lowers its centre. ExitState restores the standing values before handing
 * control to the next state. While active, it stops movement when input is near zero and uses
 * CrouchSpeed otherwise.
 */
using UnityEngine;

public class CrouchState : PlayerBase 
{
    private float originalColliderHeight;

    public virtual void EnterState(PlayerGeneral movement) 
    {
        movement.SpeedModifier = movement.CrouchSpeed;

        movement.Controller.height = movement.StandingColliderHeight;
        // Kept so ExitState can put the collider back to full height; the value is read from
        // PlayerGeneral, not from the live controller.
        originalColliderHeight = movement.StandingColliderHeight;
        
        movement.Controller.height = movement.CrouchingColliderHeight;
        movement.Controller.center = new Vector3(movement.Controller.center.x, movement.CrouchingColliderCenterY, movement.Controller.center.z);
        movement.Animator.SetBool(AnimatorParams.IsCrouch, movement.IsCrouching);
    }

    public virtual void UpdateState(PlayerGeneral movement)
    {
        // A magnitude of exactly 0.1 matches neither test and leaves SpeedModifier unchanged.
        if (movement.MoveDirection.magnitude < 0.1f) 
        {
            movement.SpeedModifier = 0f; 
        }
        else if (movement.MoveDirection.magnitude > 0.1f)
        {
            movement.SpeedModifier = movement.CrouchSpeed;
        }
        if (!movement.IsCrouching)
        {
            ExitState(movement, movement.Idle);
        }
        else if (movement.IsJumping)
        {
            ExitState(movement, movement.Jump);
        }
        
        // Runs even when a transition happened above, so the falling flag is cleared on any
        // grounded frame.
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
        movement.Controller.height = originalColliderHeight;
        movement.Controller.center = new Vector3(movement.Controller.center.x, movement.StandingColliderCenterY, movement.Controller.center.z);
        movement.Animator.SetBool(AnimatorParams.IsCrouch, movement.IsCrouching);
        movement.ChangeState(state);
    }
}
