/*
 * Base for enemies: Start caches the body and the first active Player-tagged object. Each Update
 * then calls the subclass's AttackPlayer while that player is within attackRange, inclusive.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{
    [Header("Enemy Settings")]
    public float attackRange = 5f;

    protected Rigidbody2D rb;
    protected Transform player;

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (Vector2.Distance(transform.position, player.position) <= attackRange)
        {
            AttackPlayer();
        }
    }

    protected abstract void AttackPlayer();
}
