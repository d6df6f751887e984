/*
 * Moves the CharacterController every frame from the Horizontal and Vertical axes, relative to
 * where the player faces; Kill switches to the GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;

    CharacterController characterController;

    void Awake()
    {
      characterController = GetComponent<CharacterController>();
    }

    void Update()
    {
      Vector3 move = transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical");
      // With both axes at 1 the move is not normalised, so the diagonal is √2 times faster: 5 ×
      // 0.02 = 0.1 m per axis per frame.
      characterController.Move(move * speed * Time.deltaTime);
    }

    public void Kill()
    {
      SceneManager.LoadScene("GameOver");
    }
}
