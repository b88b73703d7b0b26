/*
 * Sums the weight of player and box colliders inside a trigger and opens or closes a linked door
 * when the total crosses requiredWeight. Enter adds and exit subtracts through the same
 * CanActivate and GetObjectWeight checks, so the sum returns to its earlier value when an object
 * leaves.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    [Header("Pressure Plate Settings")]
    public GameObject targetObject; // Door
    public bool requiresPlayer = true;
    public bool requiresBox = true;
    public float requiredWeight = 1f;
    
    [Header("Visual")]
    public SpriteRenderer plateSprite;
    public Color activatedColor = Color.green;
    public Color deactivatedColor = Color.red;

    private bool isActivated;
    private float currentWeight;
    private Color originalColor;

    void Start()
    {
        originalColor = plateSprite.color;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(CanActivate(other))
        {
            currentWeight += GetObjectWeight(other);
            CheckActivation();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(CanActivate(other))
        {
            currentWeight -= GetObjectWeight(other);
            CheckActivation();
        }
    }

    bool CanActivate(Collider2D other)
    {
        if(requiresPlayer && other.CompareTag("Player")) return true;
        if(requiresBox && other.CompareTag("Box")) return true;
        return false;
    }

    float GetObjectWeight(Collider2D other)
    {
        // Player counts 1 and box 2; with requiredWeight 1 either one alone activates, while a
        // requiredWeight of 3 needs both.
        if(other.CompareTag("Player")) return 1f;
        if(other.CompareTag("Box")) return 2f;
        return 0f;
    }

    void CheckActivation()
    {
        bool shouldActivate = currentWeight >= requiredWeight;
        // Acting only on a change keeps the door from being reopened or the sound replayed as more
        // weight arrives; a box (2) then a player (3) activates once.
        if(shouldActivate != isActivated)
        {
            isActivated = shouldActivate;
            if(isActivated)
            {
                plateSprite.color = activatedColor;
                ActivateTarget();
            }
            else
            {
                plateSprite.color = deactivatedColor;
                DeactivateTarget();
            }
        }
    }

    void ActivateTarget()
    {
        if(targetObject != null)
        {
            MagicDoor door = targetObject.GetComponent<MagicDoor>();
            if(door != null)
            {
                door.OpenDoor();
            }
        }
        AudioManager.Instance.PlaySFX("SwitchActivated");
    }

    void DeactivateTarget()
    {
        targetObject?.GetComponent<MagicDoor>()?.CloseDoor();
    }
}
