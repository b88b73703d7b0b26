/*
 * Keeps the first instance as Instance and destroys later ones. PlayDashEffect clones
 * dashEffectPrefab at the given position and destroys the clone after effectLifetime seconds.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance;

    [Header("Effects")]
    public GameObject dashEffectPrefab;
    public float effectLifetime = 1f;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayDashEffect(Vector3 position)
    {
        GameObject effect = Instantiate(dashEffectPrefab, position, Quaternion.identity);
        Destroy(effect, effectLifetime);
    }
}
