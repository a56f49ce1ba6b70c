using UnityEngine;

public class OpenClose : MonoBehaviour
{
    public AnimationCurve curveUp; 

    /// <summary>
    /// Time wraps by the curve length, so the bob repeats forever; x and z stay put.
    /// </summary>
    void Update()
    {
        //Add animation to button between 0 and 0.47 for seamless transition 
        transform.position = new Vector3(transform.position.x, curveUp.Evaluate(Time.time % curveUp.length), transform.position.z);
    }
}
