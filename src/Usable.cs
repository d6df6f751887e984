/*
 * Base for objects the player can use, each subclass defining two actions.
 */
using UnityEngine;

public abstract class Usable : MonoBehaviour
{
    public abstract void UseAction1();

    public abstract void UseAction2();
}
