/*
 * Main menu buttons: quit the application, or load the scene named GameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerUIMainMenu : MonoBehaviour
{
    public void QuitGameButton()
    {
        Application.Quit();
    }

    public void ChangeToGameSesion()
    {
        SceneManager.LoadScene(GameScene());
    }

    private string GameScene()
    {
        return "GameScene";
    }
}
