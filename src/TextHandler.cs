using TMPro;
using UnityEngine;

public class TextHandler : MonoBehaviour
{   
    //['PauseMenu'] Pause Menu Canvas, Holds Pause Menu Buttons and Items when paused.
    [SerializeField] Canvas PauseMenu;
    //['MainCanvas'] Main UI Canvas, Holds Everything In UI, Timer Speed Score.
    [SerializeField] Canvas MainCanvas;

    //['pauseManager'] Pause Manager Script, Holds the functions of the Paus Menu Buttons.
    PauseManager PauseManager;


    #region All UI Text
    [SerializeField] TextMeshProUGUI Score;
    [SerializeField] TextMeshProUGUI DeathText;
    //['HUD'] UI Text Below This Text
    [SerializeField] TextMeshProUGUI Distance;
    //['HUD'] UI Text Below This Text
    [SerializeField] TextMeshProUGUI TimePlayed;
    //['HUD'] UI Text Below This Text
    [SerializeField] TextMeshProUGUI Speed;
    [SerializeField] TextMeshProUGUI Room;
    [SerializeField] TextMeshProUGUI Highscore;
    #endregion

    void Awake()
    {
        // The pause menu canvas must carry a PauseManager, since Pause and UnPause call it.
        PauseManager = PauseMenu.GetComponent<PauseManager>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ConstantText(float Timer, float speed, float distance, int RoomCount)
    {
        // Values arrive already rounded from PlayerMovement.
        TimePlayed.text = "Time: " + Timer.ToString();


        Speed.text = "Speed: " + speed.ToString();

        Distance.text = "Distance: " + distance.ToString();
        Room.text = "Rooms: " + RoomCount.ToString();
    }

    public void Pause()
    {
        PauseMenu.gameObject.SetActive(true);
        MainCanvas.gameObject.SetActive(false);

        // Both Pause and UnPause go through PauseManager, which calls Wall.StopWall each time.
        PauseManager.WallCheck();
    }
    public void UnPause()
    {
        // PauseManager.Unpause deactivates its own object, which holds the pause menu, so only
        // MainCanvas is re-shown here.
        PauseManager.Unpause();
        MainCanvas.gameObject.SetActive(true);
    }

    public void dead(float distance, float Timer, float HighScore)
    {
        DeathText.gameObject.SetActive(true);
        Score.gameObject.SetActive(true);
        Highscore.gameObject.SetActive(true);
        Speed.gameObject.SetActive(false);

        // Same score formula as PlayerMovement.Death, keeping the shown score in step with the
        // saved one.
        float t = distance / Timer / 25;

        if (t <= 0)
        {
            t = 1;
        }

        float score = (float)System.Math.Round(distance * .1 * t);
        
        // Scores under 1 display as 1, but the value compared below is not raised.
        if (score < 1)
        {
            Score.text = "Score: 1";
        } else
        {
             Score.text = "Score: " + score.ToString();
        }
       
        
        // HighScore is a copy, so this only changes the label, not the caller's value.
        if (HighScore < score)
        {
            HighScore = score;
        }
        Highscore.text = "HighScore: " + HighScore.ToString();
    }
}   
