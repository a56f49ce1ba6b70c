using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GolfBall : MonoBehaviour
{
    Vector3 startBallPos, prevBallPos;
    public GameObject golfPutter;
    private bool canIncrementStroke = true; // Flag to control stroke increment
    /// <summary>
    /// Window after a hit in which further club contacts add no stroke; one swing can touch the
    /// trigger several times.
    /// </summary>
    private float cooldownTime = 0.1f; // Adjust this duration as needed
    public Text scoreText;
    public Text outOfBoundsText;
    public Text holeCompletionText;
    public Text instructionsText;
    int currentHoleIndex;

    private AudioSource golfHitSound;

    void Start()
    {
        // Determine the current hole index based on the scene name
        string currentScene = SceneManager.GetActiveScene().name;
        // -1 means a non-scoring scene: no stroke counts and the hole never completes.
        currentHoleIndex = GetCurrentHoleIndex(currentScene);

        // Ball positions are recorded only after the hole index, before any hit can move the ball.
        startBallPos = this.transform.position;
        prevBallPos = startBallPos;

        // Ignore collision between the ball and the putter
        Collider[] ballColliders = GetComponents<Collider>();  // Get all colliders on the ball
        Collider putterCollider = golfPutter.GetComponent<Collider>();

        // The putter must not push the ball physically; the hit is applied only through the
        // trigger below.
        if (ballColliders.Length > 0 && putterCollider != null)
        {
            foreach (var ballCollider in ballColliders)
            {
                Physics.IgnoreCollision(ballCollider, putterCollider);
            }
        }

        //Add sound to ball
        golfHitSound = GetComponent<AudioSource>();

        // Update UI text
        UpdateScoreText();
    }

    void OnTriggerEnter(Collider other)
    {
        // Check if the ball is hit by the golf club and if a stroke can be incremented; the
        // tutorial's -1 lets the shot happen and AddStroke ignores it.
        if (other.CompareTag("golfclub") && canIncrementStroke)
        {
            // Saved before the stroke, so an out-of-bounds reset returns the ball to where this
            // shot began.
            prevBallPos = this.transform.position;

            GameData.AddStroke(currentHoleIndex);
            UpdateScoreText(); // Update UI text
            canIncrementStroke = false; // Prevent further increments during cooldown

            // Start cooldown coroutine
            StartCoroutine(ResetCooldown());

            Rigidbody rb = GetComponent<Rigidbody>();
            GolfHead golfHead = other.GetComponentInChildren<GolfHead>();

            if (golfHead != null && rb != null)
            {
                // Get the velocity of the golf club
                Vector3 clubVelocity = golfHead.getVelocity();
                // Example: a club speed of 4 becomes a ball speed of 5.
                clubVelocity *= 1.25f; // Adjust the multiplier as needed

                //the first number dictates y position thereofre, force of impact on y axis of the club will be set to 0
                if (clubVelocity.y < 0)
                {
                    clubVelocity.y = 0f;
                }

                // Velocity is set, not added, so the ball's earlier motion plays no part in the
                // shot.
                rb.velocity = clubVelocity;

                // Play the sound when the ball is hit
                if (golfHitSound != null)
                {
                    golfHitSound.Play();
                }
            }
            else
            {
                Debug.LogError("Missing component(s): Rigidbody or GolfHead.");
            }
        }
    }

    IEnumerator ResetCooldown()
    {
        // Wait for the cooldown time
        yield return new WaitForSeconds(cooldownTime);

        // Reset the flag to allow stroke increments again
        canIncrementStroke = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.CompareTag("boundary"))
        {
            instructionsText.gameObject.SetActive(false);
            outOfBoundsText.gameObject.SetActive(true);
            // The 2 second wait lets the message show before the ball is put back.
            Invoke("ResetShot", 2f);
        }

        if(collision.collider.CompareTag("hole") && currentHoleIndex >= 0)
        {
            instructionsText.gameObject.SetActive(false);
            holeCompletionText.gameObject.SetActive(true);
            // 5 seconds on the completion text before the next scene loads; the tutorial never
            // reaches here since its index is -1.
            Invoke("Change", 5f);
        }

        if(collision.collider.tag == "rebound")
        {
            Rigidbody ballRigidbody = GetComponent<Rigidbody>();
            // Only the first contact's normal is used for the bounce; the engine has already
            // resolved the contact, so the bounce starts from the velocity the ball arrived with.
            ContactPoint contactPoint = collision.GetContact(0);
            Vector3 reflectedVelocity = Vector3.Reflect(-collision.relativeVelocity, contactPoint.normal);
            // Example: a 4 m/s hit leaves the rebound at 3 m/s.
            ballRigidbody.velocity = reflectedVelocity * 0.75f;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Leaving a boundary or hole hides its message and restores the instructions.
        if(collision.collider.CompareTag("boundary"))
        {
            outOfBoundsText.gameObject.SetActive(false);
            instructionsText.gameObject.SetActive(true);
        }
        if(collision.collider.CompareTag("hole"))
        {
            holeCompletionText.gameObject.SetActive(false);
            instructionsText.gameObject.SetActive(true);
        }
    }

    public void ResetShot()
    {
        // Both velocities are cleared so the restored ball does not keep rolling or spinning.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        this.transform.position = prevBallPos;
    }

    public void ResetGame()
    {
        // ResetGame leaves GameData untouched; it only refreshes the text and returns the ball to
        // its scene start.
        UpdateScoreText(); // Update UI text
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.position = startBallPos;
    }

    public void Change()
    {
        string currentSceneName = SceneManager.GetActiveScene().name;

        string nextSceneName = GetNextSceneName(currentSceneName);
        // The PC end scene needs a free, visible cursor, since play locked it.
        if (nextSceneName.Equals("EndScene PC"))
        {
            Cursor.lockState = CursorLockMode.None;  // Unlock the cursor
            Cursor.visible = true;  // Make the cursor visible
        }
        SceneManager.LoadScene(nextSceneName);
    }

    public void MainmenuPC()
    {
        // The pause menu sets timeScale to 0; restoring 1 keeps the menu scene from loading
        // frozen.
        Time.timeScale = 1f;
        GameData.Reset();
        SceneManager.LoadScene("Menu PC");
    }
    
    public void Exitgame()
    {
        Application.Quit();
    }

    // Method to update UI text
    void UpdateScoreText()
    {
        if (currentHoleIndex >= 0)
        {
            int par = GameData.ParValues[currentHoleIndex];
            int strokes = GameData.HoleStrokes[currentHoleIndex];
            scoreText.text = $"Par: {par}\nStrokes: {strokes}";
        }
        else
        {
            scoreText.text =  "Tutorial - No Scoring";
        }
    }

    // Determine the current hole index based on the scene name
    int GetCurrentHoleIndex(string sceneName)
    {
        switch (sceneName)
        {
            // VR and PC versions of a level share a hole index, so either can fill the same score
            // slot.
            case "Level 1 VR":
            case "Level 1 PC":
                return 0;
            case "Level 2 VR":
            case "Level 2 PC":
                return 1;
            case "Level 3 VR":
            case "Level 3 PC":
                return 2;
            default:
                return -1; // Invalid hole index for non-scoring scenes
        }
    }

    // Method to get the next scene name based on the current scene name
    string GetNextSceneName(string currentSceneName)
    {
        switch (currentSceneName)
        {
            // The tutorial has a VR entry only.
            case "Tutorial VR":
                return "Level 1 VR";
            case "Level 1 VR":
                return "Level 2 VR";
            case "Level 2 VR":
                return "Level 3 VR";
            case "Level 3 VR":
                return "EndScene VR";

            case "Level 1 PC":
                return "Level 2 PC";
            case "Level 2 PC":
                return "Level 3 PC";
            case "Level 3 PC":
                return "EndScene PC";

            default:
                return "Menu"; // Default return value if the current scene is not recognized
        }
    }
}
