/*
 * Backs the pause menu: TextHandler calls WallCheck when pausing and Unpause when resuming, and
 * both call StopWall on the object tagged Wall. While active, it keeps the cursor unlocked every
 * frame; Quit loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{



    GameObject WallObject;
    Wall wall;


    void Start()
    {      
        WallObject = GameObject.FindGameObjectWithTag("Wall");
        wall = WallObject.GetComponent<Wall>();

        Cursor.lockState = CursorLockMode.None;
    }

    // Update is called once per frame
    void Update()
    {
        Cursor.lockState = CursorLockMode.None;
    }

    public void Quit()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void WallCheck()
    {
        WallObject = GameObject.FindGameObjectWithTag("Wall");
        wall = WallObject.GetComponent<Wall>();

        Cursor.lockState = CursorLockMode.None;
        wall.StopWall();

    }
    public void Unpause()
    {
        Cursor.lockState = CursorLockMode.Locked;
        
        wall.StopWall();

        // Deactivating stops Update, which would otherwise unlock the cursor again on the next
        // frame.
        gameObject.SetActive(false);
    }


}
