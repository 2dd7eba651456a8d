/*
 * A persistent singleton that covers the screen with an image and loads scenes asynchronously; the
 * next scene calls ShowScene to hide the cover. Awake keeps the first instance across loads and
 * destroys duplicates. Update also runs an alpha fade state machine: fading in starts the load,
 * and fading out hides the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : Singleton<SceneLoader>
{
	public Canvas canvas;
	private AsyncOperation asyncOperation;
	public Image spriteRenderer;
	int index = 0;
	bool withLoadingScene = false;
	private SceneState sceneState = SceneState.empty;
	string sceneName = string.Empty;
	/// <summary>
	/// Alpha step per frame, so fades depend on frame rate: from 0, fading in reaches 0.95 after 32
	/// frames.
	/// </summary>
	float fadeSpeed = 0.03f;
	enum SceneState
	{
		fadeIn,
		fadeOut,
		empty
	}

	void Awake ()
	{
		// A copy that arrives with a reloaded scene is not the Instance's object, so it destroys
		// itself.
		if (Singleton<SceneLoader>.Instance.gameObject != gameObject) {
			DestroyObject (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
		}
	}
	// Use this for initialization
	void Start ()
	{

	}
	// Update is called once per frame
	void Update ()
	{
		switch (sceneState) {
		case SceneState.empty:

			break;
		case SceneState.fadeIn:
			UpdateFadeIn ();
			break;
		case SceneState.fadeOut:
			UpdateFadeOut ();
			break;
		}
	}
	private void UpdateFadeIn ()
	{
		Color c = spriteRenderer.color;
		c.a += fadeSpeed;
		// Snaps to fully opaque, starts the load and returns to empty so the load starts only
		// once.
		if (c.a >= 0.95f) {
			c.a = 1;
			if (withLoadingScene) {
				StartCoroutine (RerushProgress (0));
			}
			StartCoroutine (RealLoadScene (sceneName, true));
			sceneState = SceneState.empty;
		}
		spriteRenderer.color = c;
	}
	private void UpdateFadeOut ()
	{
		Color c = spriteRenderer.color;
		c.a -= fadeSpeed;
		if (c.a <= 0.05f) {
			c.a = 0;
			sceneState = SceneState.empty;
			spriteRenderer.gameObject.SetActive (false);
		}
		spriteRenderer.color = c;
	}

	IEnumerator RealLoadScene (string sceneName, bool allowActivation = true)
	{
		// Waits until the current frame finishes rendering before the load begins.
		yield return new WaitForEndOfFrame ();
		asyncOperation = SceneManager.LoadSceneAsync (sceneName);
		asyncOperation.allowSceneActivation = allowActivation;
		yield return asyncOperation;
		asyncOperation = null;
	}
	public string GetSceneName ()
	{
		return sceneName;
	}
	public void ShowScene ()
	{
		// Restores time in case a pause froze it. The persistent canvas must also point at the new
		// scene's main camera.
		Time.timeScale = 1;
		canvas.worldCamera = Camera.main;
		spriteRenderer.gameObject.SetActive (false);
	}

	IEnumerator WaitToShow (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		Time.timeScale = 1;
		Color c = spriteRenderer.color;
		c.a = 1;
		spriteRenderer.color = c;
		canvas.worldCamera = Camera.main;
		spriteRenderer.gameObject.SetActive (false);
	}
	public void LoadScene (string sceneName, bool fIn = true, bool withScene = false)
	{
		// The cover is shown at full alpha immediately. After 1 second, set through
		// WaitToDoSomething, all effects and voice stop and the load starts.
		this.withLoadingScene = withScene;
		index = 0;
		this.sceneName = sceneName;
		Color c = spriteRenderer.color;
		c.a = 1;
		spriteRenderer.color = c;
		spriteRenderer.gameObject.SetActive (true);

		Singleton<WaitToDoSomething>.Instance.DoThis (1, () => {
			Singleton<AudioManager>.Instance.StopAllEffectAndVoice ();
			StartCoroutine (RealLoadScene (sceneName, true));
		});



	}
	IEnumerator RerushProgress (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		index++;
		// index cycles 1, 2, 3, 0, building that many dots, and the coroutine reschedules itself
		// every 0.5 s.
		index = index % 4;
		string points = string.Empty;
		for (int i = 0; i < index; i++) {
			points += ".";
		}

		StartCoroutine (RerushProgress (0.5f));
	}
}
