/*
 * Drives the small-game overlay. Fail and Success open the main panel with their sub-panel and
 * hide the pause button; Success also fills the level, chances and gold texts. OnClickPause
 * toggles the main panel, setting timeScale to 0 when it opens and back to 1 when it closes.
 * Return and Replay restore time and load a scene through SceneLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UI_SmallGame : Singleton<UI_SmallGame>
{
	public GameObject objMain;
	public GameObject objPauseUI;
	public GameObject objPauseButton;
	public GameObject objFailUI;
	public GameObject objSuccessUI;
	public Text text_level;
	public Text text_life;
	public Text text_gold;


	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
	public void Fail ()
	{
		Debug.Log ("timeScale = 0 fail");
		objMain.SetActive (true);
		objPauseButton.SetActive (false);
		objFailUI.SetActive (true);
		// Called after the panel is activated because SetBtnAnimation checks the panels'
		// activeSelf.
		SetBtnAnimation ();
	}

	public void Success (int curLevel, int curLife, int gold)
	{
		Debug.Log ("timeScale = 0 success");
		objMain.SetActive (true);
		objPauseButton.SetActive (false);
		objSuccessUI.SetActive (true);
		text_level.text = "当前关卡：" + curLevel;
		text_life.text = "    机会：" + curLife;
		text_gold.text = gold.ToString ();
		SetBtnAnimation ();

	}

	public void OnClickPause ()
	{
		// Toggles first, then branches on the new state: opening pauses and closing continues.
		objMain.SetActive (!objMain.activeSelf);
		Singleton<AudioManager>.Instance.PlayEffect ("Level1Button", false);
		if (objMain.activeSelf) {
			Pause ();
		} else {
			Continue ();
		}
	}

	private void Pause ()
	{
		Time.timeScale = 0;
		objMain.SetActive (true);
		objPauseUI.SetActive (true);
	}

	private void Continue ()
	{
		Time.timeScale = 1;
		objMain.SetActive (false);
		objPauseUI.SetActive (false);
	}

	public void Return (string sceneName)
	{
		// Setting FristRunYaoWan to -1 means SetBtnAnimation's check for 1 no longer passes.
		PlayerPrefs.SetInt ("FristRunYaoWan", -1);
		Time.timeScale = 1;
		Singleton<AudioManager>.Instance.PlayEffect ("Level2Button", false);
		Singleton<SceneLoader>.Instance.LoadScene (sceneName);
	}

	public void Replay ()
	{
		Time.timeScale = 1;
		Singleton<AudioManager>.Instance.PlayEffect ("Level2Button", false);
		// Reloads the current scene by its name.
		Singleton<SceneLoader>.Instance.LoadScene (SceneManager.GetActiveScene ().name, true);
	}

	private void SetBtnAnimation ()
	{
		// Only when FristRunYaoWan is 1: at Level 3 with the fail panel showing, or above Level 3
		// with the success panel showing, the child named 返回 gets its Animator enabled.
		if (PlayerPrefs.GetInt ("FristRunYaoWan") == 1) {
			if (PlayerPrefs.GetInt ("Level") == 3 && objFailUI.activeSelf) {
				objFailUI.transform.Find ("返回").GetComponent<Animator> ().enabled = true;
			}
			if (PlayerPrefs.GetInt ("Level") > 3 && objSuccessUI.activeSelf) {
				objSuccessUI.transform.Find ("返回").GetComponent<Animator> ().enabled = true;
			}
		}
	}
}
