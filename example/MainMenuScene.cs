// The host's part: the main menu, a canvas with ControllerUIMainMenu and its Play and Quit buttons.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MainMenuScene
{
    public static void Build()
    {
        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<ControllerUIMainMenu>();
        Make("Play", canvas.transform, new Vector3(0, 40, 0)).AddComponent<Button>().onClick.AddListener(menu.ChangeToGameSesion);
        Make("Quit", canvas.transform, new Vector3(0, -40, 0)).AddComponent<Button>().onClick.AddListener(menu.QuitGameButton);
    }
}
