/*
 * Button handlers for the menus. Each one loads a scene by name, and the main-menu handlers clear
 * GameData scores first so a new round starts at zero. ToggleSelectLevel swaps which of two button
 * groups is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public GameObject mainmenuButtons;
    public GameObject selectlevelButtons;

    public void TutorialVR()
    {
        SceneManager.LoadScene("Tutorial VR");
    }

    public void Level1VR()
    {
        SceneManager.LoadScene("Level 1 VR");
    }

    public void Level2VR()
    {
        SceneManager.LoadScene("Level 2 VR");
    }

    public void Level3VR()
    {
        SceneManager.LoadScene("Level 3 VR");
    }

    public void Level1PC()
    {
        SceneManager.LoadScene("Level 1 PC");
    }

    public void Level2PC()
    {
        SceneManager.LoadScene("Level 2 PC");
    }

    public void Level3PC()
    {
        SceneManager.LoadScene("Level 3 PC");
    }

    public void MainmenuVR()
    {
        GameData.Reset();
        SceneManager.LoadScene("Menu VR");
    }

    public void MainmenuPC()
    {
        GameData.Reset();
        SceneManager.LoadScene("Menu PC");
    }

    public void Exitgame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Only mainmenuButtons is read, so even if both groups start visible or both start hidden,
    /// each call leaves exactly one group active.
    /// </summary>
    public void ToggleSelectLevel()
    {
        if(mainmenuButtons.activeSelf){
            mainmenuButtons.SetActive(false);
            selectlevelButtons.SetActive(true);
        }
        else
        {
            selectlevelButtons.SetActive(false);
            mainmenuButtons.SetActive(true);
        }
    }
}
