/*
 * Opening deactivates the door's GameObject and closing reactivates it, so active means closed.
 */
using UnityEngine;

public class MagicDoor : MonoBehaviour
{
    public void OpenDoor()
    {
        gameObject.SetActive(false);
    }

    public void CloseDoor()
    {
        gameObject.SetActive(true);
    }
}
