/*
 * Pause-menu buttons: Pause sets Time.timeScale to 0 and swaps the pause button for the overlay,
 * Continue undoes both, and Replay or Return restore normal time, ask the scene loader for the
 * current or a named scene, and hide the overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUI : Singleton<GameUI>
{
    public GameObject objUI;
    public GameObject objPauseButton;

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void Pause()
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level1Button", false);

        Time.timeScale = 0;
        objUI.SetActive(true);
        objPauseButton.SetActive(false);
    }

    public void Continue()
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level2Button", false);

        Time.timeScale = 1;
        objUI.SetActive(false);
        objPauseButton.SetActive(true);
    }

    public void Replay()
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level2Button", false);

        // Time scale is global and survives scene loads, so it is reset before loading.
        Time.timeScale = 1;
        Singleton<SceneLoader>.Instance.LoadScene(SceneManager.GetActiveScene().name,true,false);
        objUI.SetActive(false);
    }

    public void Return(string sceneName)
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level2Button", false);

        Time.timeScale = 1;
        Singleton<SceneLoader>.Instance.LoadScene(sceneName, true, false);
        objUI.SetActive(false);
    }
}
