/*
 * Jump state that launches the player and hands over to FallState once the player is descending.
 */
using UnityEngine;

public class JumpState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.Animator.SetTrigger(AnimatorParams.IsJumping);
        if (movement.IsGrounded()) 
        {
            // Gives the take-off speed that reaches JumpForce height: 3 and -9.81 give
            // sqrt(58.86), about 7.67 upward. Gravity must be negative.
            movement.Velocity.y = Mathf.Sqrt(movement.JumpForce * -2f * movement.Gravity);
        }
    }

    public virtual void UpdateState(PlayerGeneral movement) 
    {
        if (movement.Velocity.y < -2.25f)
        {
            movement.IsFalling = true;
            movement.IsJumping = false;
        }
        
        if (movement.IsFalling)
        {
            movement.ChangeState(movement.Fall);
        }
    }
}
