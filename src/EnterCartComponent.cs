/*
 * A seat that, on either action, raises the static OnEnterCart event with itself, so listeners can
 * read playerPoint; it does nothing without subscribers.
 */
using UnityEngine;

public class EnterCartComponent : Usable
{
    public delegate void EnterCart(EnterCartComponent enterCart);

    public static event EnterCart OnEnterCart;

    public Transform playerPoint;

    public override void UseAction1()
    {
        // Broadcast Event
        if (OnEnterCart != null) {
            OnEnterCart(this);
        }
    }

    public override void UseAction2()
    {
        UseAction1();
    }
}
