/// <summary>
/// Standing state that zeroes SpeedModifier. With input above 0.1 it prefers Run, then Sprint, then
/// Walk; without input it checks Crouch before Jump. PlayerGeneral sets IsRunning on every movement
/// input, so Run is normally chosen first.
/// </summary>
public class IdleState : PlayerBase 
{
    public virtual void EnterState(PlayerGeneral movement)
    {
        movement.SpeedModifier = 0;
    }

    public virtual void UpdateState(PlayerGeneral movement)
    {
        if (movement.MoveDirection.magnitude > 0.1f)
        {
           if (movement.IsRunning)
           {
               movement.ChangeState(movement.Run);
           }
           else if (movement.IsSprinting)
           {
                movement.ChangeState(movement.Sprint);
           }
           else if (movement.IsWalking)
           {
                movement.ChangeState(movement.Walk);
           }
        }
        else
        {
           if (movement.IsCrouching)
           {
                movement.ChangeState(movement.Crouch);
           }
           else if (movement.IsJumping) 
           {
                movement.ChangeState(movement.Jump);
           }
        }
    }
}
