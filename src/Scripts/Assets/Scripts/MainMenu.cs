/*
 * Button handlers that switch scenes. The three level entries all load the same test scene. The
 * other handlers return to the menu, reload the current scene, advance one build index, or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void Level1() {
        SceneManager.LoadScene("TestMovScene");
    }
    public void Level2() {
        SceneManager.LoadScene("TestMovScene");
    }
    public void Level3() {
        SceneManager.LoadScene("TestMovScene");
    }
    public void GoMainMenu() {
        SceneManager.LoadScene("Menu");
    }

    public void GoSameScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void NextScene() {
        // The next scene is the active scene's build index plus one, so scene order in Build
        // Settings decides it.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void Exit() {
        Application.Quit();
    }
}
