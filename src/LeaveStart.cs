using UnityEngine;

public class LeaveStart : MonoBehaviour
{
    public delegate void LeaveStartSection();

    public static event LeaveStartSection OnLeaveStart;

    /// <summary>
    /// Fires again on every exit of a Cart-tagged collider; nothing latches it.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        // Broadcast Event when the cart leaves the start section
        if (other.CompareTag("Cart") && OnLeaveStart != null) {
            OnLeaveStart();
        }
    }
}
