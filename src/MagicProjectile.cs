/*
 * Initialize records the type and sets velocity to direction times speed, so (1, 0) gives (10, 0).
 * It then destroys the projectile after lifetime seconds.
 */
using UnityEngine;

public class MagicProjectile : MonoBehaviour
{
    [Header("Projectile")]
    public float speed = 10f;
    public float lifetime = 3f;
    public int magicType;

    public void Initialize(Vector2 direction, int type)
    {
        magicType = type;
        GetComponent<Rigidbody2D>().linearVelocity = direction * speed;
        Destroy(gameObject, lifetime);
    }
}
