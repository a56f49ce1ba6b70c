/*
 * Pages through tutorial text. instructionCount picks what is shown: welcomeText at 0,
 * instruction1 to instruction6 at 1 to 6, and enjoyText at 7. The arrow buttons only change the
 * count, and Update re-derives every object's active state from it each frame, so the display
 * follows without extra calls. The left arrow hides on the first page and the right arrow on the
 * last, which keeps clicking within 0 to 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionButton : MonoBehaviour
{
    public GameObject leftButton;
    public GameObject rightButton;
    public Text welcomeText;
    public Text instruction1;
    public Text instruction2;
    public Text instruction3;
    public Text instruction4;
    public Text instruction5;
    public Text instruction6;
    public Text enjoyText;
    public int instructionCount;

    // Update is called once per frame
    void Update()
    {
        if (instructionCount == 0)
        {
            leftButton.SetActive(false);
            welcomeText.gameObject.SetActive(true);
        }
        else
        {
            leftButton.SetActive(true);
            welcomeText.gameObject.SetActive(false);
        }

        if (instructionCount == 1)
        {
            instruction1.gameObject.SetActive(true);
        }
        else
        {
            instruction1.gameObject.SetActive(false);
        }

        if (instructionCount == 2)
        {
            instruction2.gameObject.SetActive(true);
        }
        else
        {
            instruction2.gameObject.SetActive(false);
        }
        
        if (instructionCount == 3)
        {
            instruction3.gameObject.SetActive(true);
        }
        else
        {
            instruction3.gameObject.SetActive(false);
        }

        if (instructionCount == 4)
        {
            instruction4.gameObject.SetActive(true);
        }
        else
        {
            instruction4.gameObject.SetActive(false);
        }

        if (instructionCount == 5)
        {
            instruction5.gameObject.SetActive(true);
        }
        else
        {
            instruction5.gameObject.SetActive(false);
        }
        
        if (instructionCount == 6)
        {
            instruction6.gameObject.SetActive(true);
        }
        else
        {
            instruction6.gameObject.SetActive(false);
        }

        // Outside 0 to 7 no text is shown and both arrows stay visible. For example, a count of 8
        // set in the Inspector shows nothing.
        if (instructionCount == 7)
        {
            rightButton.SetActive(false);
            enjoyText.gameObject.SetActive(true);
        }
        else
        {
            rightButton.SetActive(true);
            enjoyText.gameObject.SetActive(false);
        }
    }

    public void LeftOnClick()
    {
        // There is no lower bound here; hiding the left button on page 0 is what stops the count
        // from going below zero.
        instructionCount--;
    }

    public void RightOnClick()
    {
        instructionCount++;
    }
}
