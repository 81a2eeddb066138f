/*
 * Keeps the high score across scene loads and sessions under the PlayerPrefs key Score; Load reads
 * it, giving 0 when unset.
 */
using UnityEngine;

public class Save : MonoBehaviour
{

    public float highscore;



    private void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void Load()
    {
        highscore = PlayerPrefs.GetFloat("Score");
    }

    public void save(float Score)
    {
        PlayerPrefs.SetFloat("Score", Score);


    }


}
