/*
 * Wires two buttons that play the click effect and load one of the two mini-game scenes, the same
 * scene names SmallGameEnter loads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMiniGameMgr : MonoBehaviour {
    [SerializeField] private Button _btnRotater;
    [SerializeField] private Button _btnSushi;
    // Use this for initialization
    private void Start () {
        _btnRotater.onClick.AddListener(() => {
            Singleton<AudioManager>.Instance.PlayEffect("Level2Button");
            Singleton<SceneLoader>.Instance.LoadScene("收集药丸", true);
        });
        _btnSushi.onClick.AddListener(() => {
            Singleton<AudioManager>.Instance.PlayEffect("Level2Button");
            Singleton<SceneLoader>.Instance.LoadScene("寿司迷宫", true);
        });
    }
}
