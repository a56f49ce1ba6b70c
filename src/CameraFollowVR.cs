/*
 * Teleports the object this is on, a camera rig, next to the ball once the ball has nearly
 * stopped, keeping the offset it had from the ball at Start. A follow-button press starts a
 * delayed coroutine, and isFollowing blocks repeat presses until it ends. MainMenu clears GameData
 * scores before loading the VR menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//For telelporting the camera rig to the final position of the ball
//After the ball has stopped moving
public class CameraFollowVR : MonoBehaviour
{
    public Transform ball;
    public float stopThreshold = 0.1f;
    public float delayBeforeFollow = 0.5f;
    private bool isFollowing = false;
    private Vector3 initialOffset;
    public Text outOfBoundsText;
    public Transform vrCamera;

    void Start()
    {
        initialOffset = transform.position - ball.position;
        if (vrCamera == null)
        {
            vrCamera = Camera.main.transform;
        }
    }

    public void OnFollowButtonPressed()
    {
        if (!isFollowing && ball.GetComponent<Rigidbody>().velocity.magnitude < stopThreshold
        && !outOfBoundsText.IsActive())
        {
            StartCoroutine(TeleportCameraRigToBall());
        }
    }

    IEnumerator TeleportCameraRigToBall()
    {
        isFollowing = true;
        yield return new WaitForSeconds(delayBeforeFollow);
        // The Start offset is turned by vrCamera's current rotation, so the rig lands relative to
        // the direction that camera faces.
        Vector3 rotatedOffset = vrCamera.rotation * initialOffset;
        Vector3 targetPosition = ball.position + rotatedOffset;
        transform.position = targetPosition;
        isFollowing = false;
    }

    public void MainMenu()
    {
        GameData.Reset();
        SceneManager.LoadScene("Menu VR");
    }
}
