/*
 * Seats the player in a cart and releases them at an exit point, driven by static cart events.
 * While seated, it locks the player's horizontal position to the cart's seat. It also swaps
 * selection layers so that only the cart itself can be selected from inside, and the reverse after
 * leaving.
 */
using UnityEngine;

public class PlayerInCartComponent : MonoBehaviour
{
    public EnterCartComponent currentControlCart;
    public SoundPlayerComponent enterCartSoundPlayer, exitCartSoundPlayer;

    CharacterController characterController;

    Vector3 previousCartPosition;

    void Awake()
    {
      characterController = GetComponent<CharacterController>();
    }

    void Start()
    {
      EnterCartComponent.OnEnterCart += EnterCart;
      LeaveCartComponent.OnExitCart += ExitCart;
    }

    void OnDestroy()
    {
      EnterCartComponent.OnEnterCart -= EnterCart;
      LeaveCartComponent.OnExitCart -= ExitCart;
    }

    public void EnterCart(EnterCartComponent enterCart)
    {
      currentControlCart = enterCart;
      transform.position = enterCart.playerPoint.position;
      transform.forward = enterCart.playerPoint.forward;
      previousCartPosition = currentControlCart.transform.position;

      // GetComponentsInChildren includes the cart root, so the root's layer is set back to
      // SELECTABLE only after this loop.
      foreach (Selectionnable selectionnable in enterCart.GetComponentsInChildren<Selectionnable>())
      {
        selectionnable.gameObject.layer = (int) UnityLayerMask.NOT_SELECTABLE;
      }

      enterCart.GetComponent<Selectionnable>().gameObject.layer = (int) UnityLayerMask.SELECTABLE;

      enterCartSoundPlayer.Play();
    }

    public void ExitCart(Transform exitPoint)
    {
      // Nothing happens if the player is not in a cart.
      if (currentControlCart)
      {
        EnterCartComponent currentCart = currentControlCart;
        currentControlCart = null;
        // The CharacterController is disabled around the position change so that it does not
        // override the teleport.
        characterController.enabled = false;
        transform.position = exitPoint.position;
        characterController.enabled = true;

        foreach (Selectionnable selectionnable in currentCart.GetComponentsInChildren<Selectionnable>())
        {
          selectionnable.gameObject.layer = (int) UnityLayerMask.SELECTABLE;
        }

        currentCart.GetComponent<Selectionnable>().gameObject.layer = (int) UnityLayerMask.NOT_SELECTABLE;

        exitCartSoundPlayer.Play();
      }
    }

    void FixedUpdate() {
      // Update player only on x and z, not y
      if (currentControlCart) {
        // Only x and z follow the seat; y is left to whatever else moves the player.
        transform.position = new Vector3(currentControlCart.playerPoint.position.x, transform.position.y, currentControlCart.playerPoint.position.z);
      }
    }
}
