/*
 * Drives a mouse-held swing. While the left button is held, the hand tilts forward on its local x
 * axis, speeding up from 50 to maxRotationSpeed degrees per second over maxHoldTime, capped at
 * maxSwingAngle. On release, a coroutine swings it back past zero to the mirrored angle, waits
 * returnDelay, then snaps it upright. isSwinging ignores new input until then.
 */
using System.Collections;
using UnityEngine;

public class HandController : MonoBehaviour
{
    private float baseRotationSpeed = 50f;
    public float maxRotationSpeed = 250f;
    public float maxSwingAngle = 80f;
    public float returnDelay = 1.0f;
    public float maxHoldTime = 2f;
    private bool isSwinging = false;
    private float currentRotation = 0f;
    private float holdTime = 0f;
    private float targetRotation;

    void Update()
    {
        if (Input.GetMouseButton(0) && !isSwinging)
        {
            holdTime += Time.deltaTime;
            float normalizedHoldTime = Mathf.Clamp01(holdTime / maxHoldTime);
            float rotationSpeed = Mathf.Lerp(baseRotationSpeed, maxRotationSpeed, normalizedHoldTime);

            float rotationAmount = rotationSpeed * Time.deltaTime;
            currentRotation += rotationAmount;

            currentRotation = Mathf.Clamp(currentRotation, 0, maxSwingAngle);
            transform.localRotation = Quaternion.Euler(currentRotation, 0, 0);

            targetRotation = currentRotation;
        }
        else if (holdTime > 0 && !isSwinging)
        {
            isSwinging = true;
            StartCoroutine(SwingBackAndReturn());
            // Clearing holdTime here is safe because StartCoroutine runs the coroutine up to its
            // first yield straight away, so the speed calculation has already read the full hold
            // time.
            holdTime = 0f;
        }
    }

    IEnumerator SwingBackAndReturn()
    {
        // For example, a 45-degree wind-up gives a multiplier of 3, so a full-speed 250 becomes a
        // 750 degrees-per-second return.
        float reverseSpeedMultiplier = GetReverseSpeedMultiplier(targetRotation);
        float rotationSpeed = Mathf.Lerp(baseRotationSpeed, maxRotationSpeed, Mathf.Clamp01(holdTime / maxHoldTime));
        rotationSpeed *= reverseSpeedMultiplier;

        while (currentRotation > -targetRotation)
        {
            float rotationAmount = rotationSpeed * Time.deltaTime;
            currentRotation -= rotationAmount;
            transform.localRotation = Quaternion.Euler(currentRotation, 0, 0);
            yield return null;
        }

        yield return new WaitForSeconds(returnDelay);

        transform.localRotation = Quaternion.Euler(0, 0, 0);
        currentRotation = 0f;
        isSwinging = false;
    }

    float GetReverseSpeedMultiplier(float angle)
    {
        if (angle <= 30)
        {
            return 1.5f;
        }
        else if (angle <= 60)
        {
            return 3f;
        }
        else
        {
            return 5f;
        }
    }
}
