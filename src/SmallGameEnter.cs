/*
 * The enter button toggles a panel; the other two buttons each load one of the mini-game scenes
 * and hide the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SmallGameEnter : MonoBehaviour
{
    [SerializeField] private GameObject _all;
    [SerializeField] private Button _btnEnter;
    [SerializeField] private Button _btnYaoWan;
    [SerializeField] private Button _btnShouSi;
    // Use this for initialization
    private void Start()
    {
        _btnEnter.onClick.AddListener(() =>
        {
            // Each press flips visibility, so a second press closes an open panel.
            _all.SetActive(!_all.activeSelf);
        });
        _btnYaoWan.onClick.AddListener(() =>
        {
            Singleton<SceneLoader>.Instance.LoadScene("收集药丸", true);
            _all.SetActive(false);
        });
        _btnShouSi.onClick.AddListener(() =>
        {
            Singleton<SceneLoader>.Instance.LoadScene("寿司迷宫", true);
            _all.SetActive(false);
        });
    }
}
