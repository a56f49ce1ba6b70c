/*
 * Shows the end-scene stroke counts for the three holes, read once from GameData at Start, and
 * swaps between a thank-you message and the scoreboard. MainMenu clears the scores, then loads the
 * VR menu from the VR end scene and the PC menu from any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scoreboard : MonoBehaviour
{
    public Text hole1;
    public Text hole2;
    public Text hole3;
    public Text thankyoutext;
    public GameObject scoreBoard;
    // Start is called before the first frame update
    void Start()
    {
        hole1.text = GameData.HoleStrokes[0].ToString();
        hole2.text = GameData.HoleStrokes[1].ToString();
        hole3.text = GameData.HoleStrokes[2].ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ShowScoreBoard()
    {
        // IsActive is also false when the text component is disabled, and in that case this shows
        // the thank-you text.
        if(thankyoutext.IsActive())
        {
            thankyoutext.gameObject.SetActive(false);
            scoreBoard.SetActive(true);
        }
        else
        {
            scoreBoard.SetActive(false);
            thankyoutext.gameObject.SetActive(true);
        }
    }

    public void MainMenu()
    {
        GameData.Reset();
        if(SceneManager.GetActiveScene().name.Equals("EndScene VR"))
        {
            SceneManager.LoadScene("Menu VR");
        }
        else
        {
            SceneManager.LoadScene("Menu PC");
        }
    }

}
