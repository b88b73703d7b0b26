/*
 * Drives a 2D player character from keyboard and mouse input. Each frame, Update reads the axes,
 * refreshes the ground flag, and handles jumping, dashing, walking, casting and the shield. It
 * then clamps the character inside the camera view. FixedUpdate applies ladder climbing by
 * changing the rigidbody's gravity and vertical velocity. Dash, spell and shield each run as a
 * coroutine that clears a can-use flag, waits, and sets it again, so repeat presses are ignored
 * until the timer ends. The shared isDashing and isClimbing flags keep normal walking from
 * overwriting their velocity.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeed = 5f;
    public float jumpForce = 12f;
    public float dashDistance = 5f;
    public float dashCooldown = 1f;

    [Header("Ground Check")]
    public Transform groundCheck;
    public float groundCheckRadius = 0.2f;
    public LayerMask groundLayerMask;

    [Header("Magic System")]
    public Transform firePoint;
    public GameObject[] magicPrefabs; // 0=Fire, 1=Ice, 2=Lightning
    public float magicCooldown = 0.5f;

    [Header("Shield")]
    public GameObject shieldPrefab;
    public float shieldDuration = 3f;
    public float shieldCooldown = 5f;

    private Rigidbody2D rb;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private bool isGrounded;
    private bool isShieldActive;
    private bool canDash = true;
    private bool canCastMagic = true;
    private bool canUseShield = true;
    private int currentMagicType;
    private float horizontalInput;
    private float verticalInput;
    private bool isDashing;
    private bool isOnLadder;
    private bool isClimbing;
    private GameObject activeShield;
    public float climbSpeed = 8f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Raw axes skip input smoothing, so movement starts and stops at once.
        horizontalInput = Input.GetAxisRaw("Horizontal");
        verticalInput = Input.GetAxisRaw("Vertical");
        
        // CheckGrounded must run before HandleInput so the jump test sees this frame's ground
        // state.
        CheckGrounded();
        HandleInput();
        HandleMovement();
        HandleMagic();
        HandleShield();
        ClampToScreen();

        // Climbing starts only when vertical input is pressed on a ladder, but it stays on with
        // zero input until the ladder trigger is left, so the character holds still there. Because
        // this runs after HandleMovement, movement sees the new state next frame.
        if (isOnLadder && Mathf.Abs(verticalInput) > 0)
        {
            isClimbing = true;
        }
        else if (!isOnLadder)
        {
            isClimbing = false;
        }
    }

    void FixedUpdate()
    {
        if (isClimbing)
        {
            // Gravity is zeroed so the vertical velocity set here is not pulled down; vertical
            // input 1 with climbSpeed 8 gives 8 units per second upward.
            rb.gravityScale = 0f;
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, verticalInput * climbSpeed);
        }
        else
        {
            rb.gravityScale = 4f; // Default gravity
        }
    }

    void HandleInput()
    {
        // Atlama
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded && !isClimbing)
        {
            Jump();
        }

        // Hızlı hareket (Shift)
        if (Input.GetKeyDown(KeyCode.LeftShift) && canDash)
        {
            StartCoroutine(Dash());
        }

        // Magic type switch
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SwitchMagicType();
        }
    }

    void HandleMovement()
    {
        // Walking is skipped during a dash so the dash velocity survives, and while climbing, so
        // the x speed is left as it was.
        if (!isDashing && !isClimbing)
        {
            rb.linearVelocity = new Vector2(horizontalInput * moveSpeed, rb.linearVelocity.y);
        }

        // Flip karakter
        if (horizontalInput > 0)
        {
            spriteRenderer.flipX = false;
        }
        else if (horizontalInput < 0)
        {
            spriteRenderer.flipX = true;
        }

        if (animator != null)
        {
            animator.SetBool("IsClimbing", isClimbing && Mathf.Abs(verticalInput) > 0.01f);
        }
    }

    void Jump()
    {
        rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpForce);
        AudioManager.Instance?.PlaySFX("Jump");
    }

    System.Collections.IEnumerator Dash()
    {
        canDash = false;
        isDashing = true;
        
        // Dash direction based on sprite flip
        Vector2 dashDirection = spriteRenderer.flipX ? Vector2.left : Vector2.right;
        // dashDistance is applied as a speed held for 0.2 seconds, so the default 5 moves the
        // player roughly one unit.
        rb.linearVelocity = dashDirection * dashDistance;
        
        // Trail effect
        ParticleManager.Instance?.PlayDashEffect(transform.position);
        AudioManager.Instance?.PlaySFX("Dash");

        yield return new WaitForSeconds(0.2f);
        isDashing = false;
        // Horizontal speed is zeroed when the dash ends, and the cooldown wait starts only after
        // that, so dashes are at least 0.2 plus dashCooldown seconds apart.
        rb.linearVelocity = new Vector2(0, rb.linearVelocity.y);
        
        yield return new WaitForSeconds(dashCooldown);
        canDash = true;
    }

    void HandleMagic()
    {
        if (Input.GetMouseButtonDown(0) && canCastMagic)
        {
            CastMagic();
        }
    }

    void CastMagic()
    {
        // The cooldown starts first, clearing canCastMagic before the projectile exists.
        StartCoroutine(MagicCooldownTimer());
        
        // World-space direction from the fire point to the mouse, normalized to length one.
        Vector2 targetDirection = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector2)firePoint.position).normalized;
        GameObject magic = Instantiate(magicPrefabs[currentMagicType], firePoint.position, Quaternion.identity);
        MagicProjectile magicScript = magic.GetComponent<MagicProjectile>();
        magicScript.Initialize(targetDirection, currentMagicType);
        
        AudioManager.Instance?.PlaySFX("Magic" + currentMagicType);
    }

    System.Collections.IEnumerator MagicCooldownTimer()
    {
        canCastMagic = false;
        yield return new WaitForSeconds(magicCooldown);
        canCastMagic = true;
    }

    void SwitchMagicType()
    {
        // Cycles through every prefab slot: with three prefabs, 0, 1, 2, then back to 0.
        currentMagicType = (currentMagicType + 1) % magicPrefabs.Length;
        UIManager.Instance?.UpdateMagicType(currentMagicType);
    }

    void HandleShield()
    {
        if (Input.GetKeyDown(KeyCode.E) && canUseShield && !isShieldActive)
        {
            StartCoroutine(ShieldCoroutine());
        }
    }

    System.Collections.IEnumerator ShieldCoroutine()
    {
        canUseShield = false;
        isShieldActive = true;
        
        // Shield effect
        activeShield = Instantiate(shieldPrefab, transform);
        AudioManager.Instance?.PlaySFX("Shield");
        
        yield return new WaitForSeconds(shieldDuration);
        
        if(activeShield != null)
            Destroy(activeShield);
        
        isShieldActive = false;
        // The cooldown begins after the shield ends, so with defaults a new shield is possible 3 +
        // 5 = 8 seconds after the last press.
        yield return new WaitForSeconds(shieldCooldown);
        canUseShield = true;
    }

    void CheckGrounded()
    {
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayerMask);
    }

    void ClampToScreen()
    {
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(transform.position);
        // Clamping in viewport space keeps the player at least 5 percent inside each camera edge;
        // z holds the camera distance, so converting back keeps depth.
        viewportPosition.x = Mathf.Clamp(viewportPosition.x, 0.05f, 0.95f);
        viewportPosition.y = Mathf.Clamp(viewportPosition.y, 0.05f, 0.95f);
        transform.position = Camera.main.ViewportToWorldPoint(viewportPosition);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Ladder"))
        {
            isOnLadder = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("Ladder"))
        {
            isOnLadder = false;
        }
    }

    void OnDrawGizmos()
    {
        if(groundCheck != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
        }
    }
}
