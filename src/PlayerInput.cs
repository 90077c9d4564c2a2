/*
 * The project's input actions: the Player map (movement on WASD, sprint, walk, crouch, jump, menu,
 * the two weapons and attack) and the Inventory map (open and close the inventory).
 */
using UnityEngine.InputSystem;

public class PlayerInput
{
    public PlayerActions Player { get; } = new PlayerActions();
    public InventoryActions Inventory { get; } = new InventoryActions();

    public void Enable()
    {
        Player.Enable();
        Inventory.InventoryState.Enable();
    }

    public void Disable()
    {
        Player.Disable();
        Inventory.InventoryState.Disable();
    }

    public class PlayerActions
    {
        public InputAction Movement { get; } = new InputAction("Movement", InputActionType.Value);
        public InputAction Sprint { get; } = new InputAction("Sprint", binding: "<Keyboard>/leftShift");
        public InputAction Walk { get; } = new InputAction("Walk", binding: "<Keyboard>/leftCtrl");
        public InputAction Crouch { get; } = new InputAction("Crouch", binding: "<Keyboard>/c");
        public InputAction Jump { get; } = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Menu { get; } = new InputAction("Menu", binding: "<Keyboard>/escape");
        public InputAction TakeSword { get; } = new InputAction("TakeSword", binding: "<Keyboard>/1");
        public InputAction TakeBow { get; } = new InputAction("TakeBow", binding: "<Keyboard>/2");
        public InputAction Attack { get; } = new InputAction("Attack", binding: "<Mouse>/leftButton");

        public PlayerActions()
        {
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }

        InputAction[] All => new[] { Movement, Sprint, Walk, Crouch, Jump, Menu, TakeSword, TakeBow, Attack };
        public void Enable() { foreach (var action in All) action.Enable(); }
        public void Disable() { foreach (var action in All) action.Disable(); }
    }

    public class InventoryActions
    {
        public InputAction InventoryState { get; } = new InputAction("InventoryState", binding: "<Keyboard>/i");
    }
}
