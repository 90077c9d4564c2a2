/*
 * Game over buttons: quit, reload the current scene, or load MainMenuScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HandleGameOverCanvas : MonoBehaviour
{
    public void QuitGameButton()
    {
        Application.Quit();
    }

    public void ResetGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // timeScale is global and survives scene loads, so it is put back to 1 here.
        Time.timeScale = 1f;
    }
    public void ChangeToMainMenuSesion()
    {
        SceneManager.LoadScene(MainMenu());
    }

    private string MainMenu()
    {
        return "MainMenuScene";
    }
}
