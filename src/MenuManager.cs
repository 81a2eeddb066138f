/*
 * Menu buttons call StartGame to load the Runner scene or Quit to exit; the cursor is unlocked at
 * start and again every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }
    private void Update()
    {
        Cursor.lockState = CursorLockMode.None;
    }
    public void StartGame()
    {
        SceneManager.LoadScene("Runner");
    }

    public void Quit()
    {
        Application.Quit();

    }

}
