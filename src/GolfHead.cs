/*
 * Samples the club head's position at each physics step so that getVelocity can return its
 * velocity, capped in magnitude at maxVel.
 */
using UnityEngine;

public class GolfHead : MonoBehaviour
{
    private Vector3 posI, posF, vel;
    private float velMag;
    public float maxVel;

    // Start is called before the first frame update
    private void Start()
    {
        posI = posF = transform.position;
    }

    void FixedUpdate()
    {
        posI = posF;
        posF = transform.position;
    }

    public Vector3 getVelocity()
    {
        // Inside a physics callback such as OnTriggerEnter, Time.deltaTime equals the fixed step
        // separating posI and posF.
        vel = (posF - posI) / Time.deltaTime;

        velMag = vel.magnitude;
        if (velMag > maxVel)
        {
            vel *= maxVel / velMag;
        }
        return vel;
    }
}
