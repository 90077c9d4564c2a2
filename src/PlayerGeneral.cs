/*
 * Core player controller: Input System callbacks only set flags and the movement vector. Update
 * moves the CharacterController by input direction times GetSpeed, applies gravity and feeds the
 * animator, then LateUpdate lets the current state react. The states read those flags, set
 * SpeedModifier and call ChangeState, so the state chooses the speed while this class applies the
 * distance. It also toggles the sword, bow, inventory panel and pause menu, reaching into
 * PlayerCombat, Bow and PlayerAim.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerGeneral : MonoBehaviour
{
    /// <summary>
    /// Built in Awake as a plain object; OnEnable and OnDisable turn its actions on and off with
    /// this component, so disabling PlayerGeneral also stops input.
    /// </summary>
    public PlayerInput _input;
    public PlayerAim _playerAim;
    /// <summary>
    /// Must be assigned in the inspector; Awake reads its CharacterSpeed.
    /// </summary>
    public PlayerStats PlayerStat;
    
    public Animator Animator;

    public GameObject Inventory;
    
    public CharacterController Controller;
    
    /// <summary>
    /// Holds the PlayerCombat component; used for CanAttack and to disable combat while the menu is
    /// open.
    /// </summary>
    [SerializeField] private PlayerCombat _sword;
    [SerializeField] private Bow _bow;

    [Header("Movement")]
    [HideInInspector] public Vector3 MoveDirection;
    [SerializeField] private float _baseSpeed;
    private Vector2 _currentMovement;
    private bool _isMovementPressed;

    [Header("Animator Velocity")]
    private float _velocityHorizontal;
    private float _velocityVertical;
    
    [HideInInspector]
    public Vector3 Velocity;

    private Transform _groundPosition;
    public LayerMask GroundMask;
    
    [Header("States")]
    private PlayerBase _currentState;
     
    /// <summary>
    /// Each component owns its own state objects, so per-player data such as CrouchState's saved
    /// height is not shared.
    /// </summary>
    public IdleState Idle = new IdleState();
    public WalkState Walk = new WalkState();
    public RunState Run = new RunState();
    public SprintState Sprint = new SprintState();
    public CrouchState Crouch = new CrouchState();
    public JumpState Jump = new JumpState();
    public FallState Fall = new FallState();
    public LandState Land = new LandState();
    
    // Movement Speed
    public float WalkSpeed { get; private set; } = 0.4f;
    public float RunSpeed { get; private set; } = 1.0f;
    public float SprintSpeed { get; private set; } = 1.5f;
    public float CrouchSpeed { get; private set; } = 0.75f;
    /// <summary>
    /// Multiplier on _baseSpeed chosen by the current state: with a base speed of 5, Walk gives 2
    /// and Sprint 7.5 units per second. Idle sets 0, so the first frame of input moves nothing
    /// until LateUpdate switches state.
    /// </summary>
    public float SpeedModifier = 1;
    
    public float StandingColliderHeight => _standingColliderHeight;
    public float StandingColliderCenterY => _standingColliderCenterY;
    public float CrouchingColliderHeight => _crouchingColliderHeight;
    public float CrouchingColliderCenterY => _crouchingColliderCenterY;
    
    [Header("Jump")]
    public float JumpForce = 3f;
    private float _negativeValueAnimation = -1f;
    private float _positiveValueAnimation = 1f;
    [SerializeField]private float _acceleration = 5f;
    [SerializeField] private float _accelerationBackward = 10f;
    [SerializeField] private float _decceleration = 9f;
    
    [Header("Gravity")]
    public float Gravity = -9.81f;
    
    /// <summary>
    /// Radius of the sphere tested at the GroundCheck-tagged transform against GroundMask.
    /// </summary>
    [Header("GroundCheck")] 
    [SerializeField] private float _radiusGroundSphere = 0.3f;
    
    private float _standingColliderHeight = 1.98f;
    private float _standingColliderCenterY = 1.02f;
    private float _crouchingColliderHeight = 1.34f;
    private float _crouchingColliderCenterY = 0.58f;
    
    public bool IsSprinting { get; private set; }
    public bool IsWalking { get; private set; }
    public bool IsRunning { get; set; }
    public bool IsCrouching { get;private set; }
    public bool IsJumping { get; set; }
    public bool IsFalling { get; set; }
    public bool IsLanding { get; set; }
    public bool IsSworded { get; private set; }
    public bool IsBowed { get; private set; }
    public bool IsInventoried { get; private set; }
    public bool IsMenu { get; private set; }
    public bool Attacking { get; set; }
    public bool Aiming { get; set; }
    public bool IsArmed { get; private set; }

    private void Awake()
    {
        Controller = GetComponent<CharacterController>();
        _playerAim = GetComponent<PlayerAim>();
        _sword = GetComponent<PlayerCombat>();
        Animator = GetComponent<Animator>();
        _bow = GetComponentInChildren<Bow>();
        
        Inventory = GameObject.FindGameObjectWithTag(Tags.Inventory);
        // The Inventory and GroundCheck tagged objects must exist before this component wakes.
        _groundPosition = GameObject.FindGameObjectWithTag(Tags.GroundCheck).GetComponent<Transform>();
        
        _input = new PlayerInput(); 
        _input.Player.Movement.performed += OnMovement;
        _input.Player.Movement.canceled += OnMovementCanceled; 
        _input.Player.Sprint.started += OnSprinting;
        _input.Player.Sprint.canceled += OnSprintingCanceled;
        _input.Player.Walk.started += OnWalk;
        _input.Player.Crouch.started += OnCrouch;
        _input.Player.Jump.started += OnJump;
        _input.Inventory.InventoryState.started += OnInventory;
        _input.Player.Menu.started += OnMenu;
        _input.Player.TakeSword.started += OnTakingSword;
        _input.Player.TakeBow.started += OnTakingBow;
        _input.Player.Attack.performed += OnAttack;

        _baseSpeed = PlayerStat.CharacterSpeed;
    }

    private void Start()
    {
        // Seeds IsLanding so the falling and landing states see a player that starts on the
        // ground.
        IsLanding = IsGrounded();
        
        ChangeState(Idle);
    }

    private void Update()
    {
        Move();
        GravityPhysics();
        HandleAnimatorMovement();
        
        Animator.SetBool(AnimatorParams.IsGrounded, IsGrounded());
        Animator.SetFloat(AnimatorParams.VelocityJump, Controller.velocity.y);
        Animator.SetBool(AnimatorParams.IsSworded, IsSworded);
        
        Inventory.SetActive(IsInventoried);
    }

    private void LateUpdate()
    {
        // Runs after Update has moved the player and applied gravity, so the state sees this
        // frame's movement and velocity.
        _currentState.UpdateState(this);
    }

    private void OnEnable()
    {
        _input.Enable();
    }
    
    private void OnDisable()
    {
        _input.Disable();
    }
    
    private void Move()
    {
        // Built from the player's local axes. Diagonal input (1,1) has length about 1.41 but is
        // normalized below, so speed is the same in every direction.
        MoveDirection = transform.forward * _currentMovement.y + transform.right * _currentMovement.x;
        
        if (_isMovementPressed)
        {
            Controller.Move(MoveDirection.normalized * GetSpeed() * Time.deltaTime);
        }
    }

    public bool IsGrounded()
    {
        // Also clears IsFalling on contact. Several states and Update call it, so any ground check
        // can reset falling.
        bool isGrounded = Physics.CheckSphere(_groundPosition.position, _radiusGroundSphere, GroundMask);
        if (isGrounded)
        {
            IsFalling = false;
        }
        return isGrounded;
    }

    private void GravityPhysics()
    {
        // Pins a small downward speed while grounded so gravity does not build up. At 60 frames a
        // second the value then becomes about -2.16 each frame, just above JumpState's -2.25
        // falling threshold.
        if (IsGrounded() && Velocity.y < 0f)
        {
            Velocity.y = -2f;
        }

        Velocity.y += Gravity * Time.deltaTime;
        // Velocity is in units per second, so it is scaled by frame time like the horizontal
        // movement.
        Controller.Move(Velocity * Time.deltaTime);
    }

    public float GetSpeed()
    {
        return _baseSpeed * SpeedModifier;
    }

    private void HandleAnimatorMovement()
    {
        // Blend values rise by _acceleration per second toward 1 for forward or right, fall toward
        // -1 backward at _accelerationBackward and left at _acceleration, and decay when released.
        // At 60 frames a second with an acceleration of 5, forward reaches 1 in about 12 frames.
        bool forwardPressed = _currentMovement.y > 0;
        bool backPressed = _currentMovement.y < 0;
        bool rightPressed = _currentMovement.x > 0;
        bool leftPressed = _currentMovement.x < 0;

        if (forwardPressed && _velocityVertical < _positiveValueAnimation)
        {
            _velocityVertical += Time.deltaTime * _acceleration;
        }

        // Forward decay stops once the value is 0.1 or less, so a small positive remainder can
        // stay.
        if (!forwardPressed && _velocityVertical > 0.1f)
        {
            _velocityVertical -= Time.deltaTime * _decceleration;
        }

        if (backPressed && _velocityVertical > _negativeValueAnimation)
        {
            _velocityVertical -= Time.deltaTime * _accelerationBackward;
        }

        if (!backPressed && _velocityVertical < 0.0f)
        {
            _velocityVertical += Time.deltaTime * _accelerationBackward;
        }

        if (rightPressed && _velocityHorizontal < _positiveValueAnimation)
        {
            _velocityHorizontal += Time.deltaTime * _acceleration;
        }

        if (!rightPressed && _velocityHorizontal > 0)
        {
            _velocityHorizontal -= Time.deltaTime * _decceleration;
        }

        if (leftPressed && _velocityHorizontal > _negativeValueAnimation)
        {
            _velocityHorizontal -= Time.deltaTime * _acceleration;
        }

        if (!leftPressed && _velocityHorizontal < 0)
        {
            _velocityHorizontal += Time.deltaTime * _decceleration;
        }

        //velocity  animator set
        Animator.SetFloat(AnimatorParams.VelocityHorizontal, _velocityHorizontal);
        Animator.SetFloat(AnimatorParams.VelocityVertical, _velocityVertical);
    }
    
    private void OnMovement(InputAction.CallbackContext context)
    {
        _currentMovement = context.ReadValue<Vector2>();
        // Any non-zero stick or key vector counts as pressed, and every performed movement also
        // sets IsRunning.
        _isMovementPressed = _currentMovement.x != 0 || _currentMovement.y != 0;
        IsRunning = true;
    }
    
    private void OnMovementCanceled(InputAction.CallbackContext context)
    {
        _currentMovement = Vector2.zero;
        _isMovementPressed = false;
        IsRunning = false;
    }

    private void OnSprinting(InputAction.CallbackContext context)
    {
        IsSprinting = true;
    }
    
    private void OnSprintingCanceled(InputAction.CallbackContext context)
    {
        IsSprinting = false;
    }

    private void OnWalk(InputAction.CallbackContext context)
    {
        // Walk and crouch toggle on each press, while sprint lasts only while held.
        IsWalking = !IsWalking;
    }
    
    private void OnCrouch(InputAction.CallbackContext context)
    {
        IsCrouching = !IsCrouching;
    }
    
    private void OnJump(InputAction.CallbackContext context)
    {
        if (!IsMenu)
        {
            IsJumping = true;
        }
    }

    private void OnTakingSword(InputAction.CallbackContext context)
    {
        // Sword and bow exclude each other: equipping one clears the other, and IsArmed follows
        // the last toggle. Equipping the bow and then the sword leaves only IsSworded and IsArmed
        // set.
        IsSworded = !IsSworded;

        if (IsSworded)
        {
            IsArmed = true;
            IsBowed = false;
        }
        else
        {
            IsArmed = false;
        }
    }

    private void OnTakingBow(InputAction.CallbackContext context)
    {
        IsBowed = !IsBowed;

        if (IsBowed)
        {
            IsArmed = true;
            IsSworded = false;
        }
        else
        {
            IsArmed = false;
        }
    }
    
    private void OnInventory(InputAction.CallbackContext context)
    {
        // While the menu is open the inventory cannot toggle. If the inventory is closed, neither
        // cursor branch runs, leaving the menu's settings in place.
        if (!IsMenu)
        {
            IsInventoried = !IsInventoried;
        }
        
        if (IsInventoried)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            _playerAim.enabled = false;
            _bow.CanShoot = false;
            _sword.CanAttack = false;
        }
        else if (!IsMenu)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            _playerAim.enabled = true;
            _bow.CanShoot = true;
            _sword.CanAttack = true;
        }
    }
    
    private void OnMenu(InputAction.CallbackContext context)
    {
        IsMenu = !IsMenu;
        if (IsMenu)
        {
            // A time scale of 0 makes deltaTime zero, so Move, gravity and the blend values stop
            // while Update keeps running.
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            _bow.enabled = false;
            _sword.enabled = false;
        }
        else
        {
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            _bow.enabled = true;
            _sword.enabled = true;
        }
    }
    
    private void OnAttack(InputAction.CallbackContext context)
    {
        // Only a sword attack raises Attacking, which PlayerCombat consumes; with no weapon the
        // click clears IsArmed.
        if (IsSworded)
        {
            Attacking = true;
            IsArmed = true;
        }
        else if (!IsBowed)
        {
            IsArmed = false;
        }
    }
    
    /// <summary>
    /// No exit hook runs on the old state, so states that need cleanup do it before calling here.
    /// Selecting the current state again reruns its EnterState.
    /// </summary>
    public void ChangeState(PlayerBase state)
    {
        _currentState = state;
        _currentState.EnterState(this);
    }

}
