/*
 * Normal running state: it sets RunSpeed and leaves for Idle when input is near zero, otherwise
 * for Sprint, Walk, Crouch or Jump in that priority. Because PlayerGeneral keeps IsRunning set
 * during any movement, this state is the usual route into Sprint and Walk.
 */
using UnityEngine;

public class RunState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.SpeedModifier = movement.RunSpeed;
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.MoveDirection.magnitude < 0.1f) 
        {
            movement.ChangeState(movement.Idle);
        }
        else if (movement.IsSprinting)
        {
            movement.ChangeState(movement.Sprint);
        }
        else if (movement.IsWalking)
        {
            movement.ChangeState(movement.Walk);
        }
        else if (movement.IsCrouching)
        {
            movement.ChangeState(movement.Crouch);
        }
        else if (movement.IsJumping) 
        {
            movement.ChangeState(movement.Jump);
        }
        // Checked after any transition, so falling is cleared on every grounded frame.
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
