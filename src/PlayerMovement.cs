/*
 * Moves a PC player on the ground plane with the movement axes, relative to the camera's facing,
 * and turns it with Q and E. Pressing followKey while the ball has nearly stopped and the
 * out-of-bounds text is hidden teleports the player beside the ball after delayBeforeFollow. The
 * player keeps its Start offset from the ball, turned by the player's own rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f; // Movement speed of the player
    public float rotationSpeed = 100f; // Rotation speed of the player
    public Transform cameraTransform;
    public Transform ball;
    public KeyCode followKey = KeyCode.F;
    public float stopThreshold = 0.1f;
    public float delayBeforeFollow = 0.5f;
    private bool isFollowing = false;
    private Vector3 initialOffset;
    public Text outOfBoundsText;
    
    void Start()
    {
        initialOffset = transform.position - ball.position;
    }

    void Update()
    {
        // Horizontal and vertical input
        float moveX = Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime;
        float moveZ = Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime;

        // Move the player relative to the camera's view
        Vector3 moveDirection = cameraTransform.right * moveX;
        moveDirection += cameraTransform.forward * moveZ;
        // Zeroing y after combining the axes stops a tilted camera from lifting or sinking the
        // player, though forward speed shrinks as the camera pitches further.
        moveDirection.y = 0; // Ensure movement is on the horizontal plane

        transform.position += moveDirection;

        // Rotate the player with Q (left) and E (right)
        if (Input.GetKey(KeyCode.Q))
        {
            transform.Rotate(Vector3.up, -rotationSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.E))
        {
            transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }

        // isFollowing stops a second press from queuing another teleport during the delay.
        if (!isFollowing && Input.GetKeyDown(followKey) && ball.GetComponent<Rigidbody>().velocity.magnitude < stopThreshold
        && !outOfBoundsText.IsActive())
        {
            StartCoroutine(MovePlayerToBall());
        }
    }

    IEnumerator MovePlayerToBall()
    {
        isFollowing = true;
        yield return new WaitForSeconds(delayBeforeFollow);
        Vector3 rotatedOffset = transform.rotation * initialOffset;
        Vector3 targetPosition = ball.position + rotatedOffset;
        transform.position = targetPosition;
        isFollowing = false;
    }
}
