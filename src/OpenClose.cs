using UnityEngine;

public class OpenClose : MonoBehaviour
{
    public AnimationCurve curveUp; 

    /// <summary>
    /// Time wraps at the curve's last key, so the bob repeats forever; x and z stay put.
    /// </summary>
    void Update()
    {
        //Add animation to button between 0 and 0.47 for seamless transition 
        transform.position = new Vector3(transform.position.x, curveUp.Evaluate(Time.time % curveUp[curveUp.length - 1].time), transform.position.z);
    }
}
