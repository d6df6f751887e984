/*
 * A lever that, on either action, raises the static OnExitCart event with exitPoint; it does
 * nothing without subscribers.
 */
using UnityEngine;

public class LeaveCartComponent : Usable
{
    public delegate void ExitCart(Transform exitPoint);

    public static event ExitCart OnExitCart;

    public Transform exitPoint;

    public override void UseAction1()
    {
        // Broadcast Event
        if (OnExitCart != null) {
            OnExitCart(exitPoint);
        }
    }

    public override void UseAction2()
    {
        UseAction1();
    }
}
