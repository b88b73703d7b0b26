/*
 * Slime enemy that attacks by leaping toward the player on a timer and deals one damage whenever
 * its body starts touching the player.
 */
using UnityEngine;

public class SlimeEnemy : Enemy
{
    [Header("Slime Settings")]
    public float jumpForce = 8f;
    public float jumpCooldown = 2f;
    private bool canJump = true;

    protected override void Start()
    {
        base.Start();
    }

    protected override void AttackPlayer()
    {
        if (canJump)
        {
            JumpAttack();
        }
    }

    void JumpAttack()
    {
        Vector2 jumpDirection = (player.position - transform.position).normalized;
        // The horizontal push follows the player's direction, while the upward push is always the
        // full jumpForce whatever the height difference.
        rb.AddForce(new Vector2(jumpDirection.x * jumpForce, jumpForce), ForceMode2D.Impulse);
        canJump = false;
        // canJump is cleared here and reset by Invoke after jumpCooldown, so AttackPlayer jumps at
        // most once per cooldown.
        Invoke(nameof(ResetJump), jumpCooldown);
        
        AudioManager.Instance.PlaySFX("SlimeJump");
    }

    void ResetJump()
    {
        canJump = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            HealthSystem health = collision.gameObject.GetComponent<HealthSystem>();
            if (health != null)
            {
                health.TakeDamage(1);
            }
        }
    }
}
