/*
 * Sets the Animator boolean named booleanName to the value passed in, for use from event
 * callbacks.
 */
using UnityEngine;

namespace HeathenEngineering.UX.Samples {
    public class ToggleSetAnimatorBoolean : MonoBehaviour
    {
        public Animator animator;
        public string booleanName;

        public void SetBoolean(bool value)
        {
            animator.SetBool(booleanName, value);
        }
    }
}
