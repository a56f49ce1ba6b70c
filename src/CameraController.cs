using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Degrees per unit of mouse movement; the mouse delta is already per frame, so no deltaTime.
    /// </summary>
    public float mouseSensitivity = 8f;
    private float xRotation = 0f;
    private float yRotation = 0f;

    public GameObject menuPanel;
    private bool isMenuOpen;

    void Start()
    {
        // Lock the cursor to the center of the screen when the game starts
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        // Control frees the mouse without opening the menu.
        if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
        {
            ToggleCursorLock();
        }

        // Looking around is only done while the cursor is locked, so an open menu leaves the view
        // still.
        if (Cursor.lockState == CursorLockMode.Locked)
        {
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

            // Update the camera rotation based on mouse input
            xRotation -= mouseY;
            // Limited to straight up or down, past which the view would turn over.
            xRotation = Mathf.Clamp(xRotation, -90f, 90f); // Clamp the vertical rotation to prevent flipping

            yRotation += mouseX;

            // Apply the rotations to the camera
            transform.localRotation = Quaternion.Euler(xRotation, yRotation, 0f);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ToggleMenu();
        }
    }

    void ToggleCursorLock()
    {
        if (Cursor.lockState == CursorLockMode.Locked)
        {
            Cursor.lockState = CursorLockMode.None; // Unlock the cursor
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked; // Lock the cursor
        }
    }

    /// <summary>
    /// Pausing sets timeScale to 0; leaving the menu restores 1 and locks the cursor again.
    /// </summary>
    void ToggleMenu()
    {
        isMenuOpen = !isMenuOpen;
        menuPanel.SetActive(isMenuOpen);

        if (isMenuOpen)
        {
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.None;  // Unlock the cursor
            Cursor.visible = true;  // Make the cursor visible
        }
        else
        {
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.Locked;  // Lock the cursor back in the center
            Cursor.visible = false;  // Hide the cursor again
        }
    }
}
