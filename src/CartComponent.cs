/*
 * Marks a cart; isFirstCart flags the leading cart of the train.
 */
using UnityEngine;

public class CartComponent : MonoBehaviour
{
    public bool isFirstCart;
}
