/*
 * First-person mouse look: yaw turns the player body and pitch tilts this transform, scaled by
 * frame time.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    private float mouseSensitivity = 30f;
    public Transform playerBody;
  
    float xRotation = 0f;

    void Start()
    {
      Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
      float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
      float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

      xRotation -= mouseY;
      // Pitch is clamped to ±90 degrees so the camera cannot flip over.
      xRotation = Mathf.Clamp(xRotation, -90.0f, 90.0f);

      transform.localRotation = Quaternion.Euler(xRotation, 0, 0);
      playerBody.Rotate(Vector3.up * mouseX);
    }
}
