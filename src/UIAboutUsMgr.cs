/*
 * At Start finds two buttons by object name and wires three: one plays a click and opens an
 * external web page, one shows the scroll panel, and the close button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIAboutUsMgr : MonoBehaviour
{
    private Button _btnAboutUs;
    private Button _btnXieYi;
    [SerializeField] private Button _btnClose;
    [SerializeField] private GameObject _goScroll;

    // Use this for initialization
    private void Start()
    {
        // GameObject.Find only sees active objects, so both buttons must be active when Start
        // runs.
        _btnAboutUs = GameObject.Find("关于我们").GetComponent<Button>();
        _btnXieYi = GameObject.Find("隐私协议").GetComponent<Button>();

        _btnAboutUs.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("Level1Button");
            Application.OpenURL("http://studio.example/");
        });
        _btnXieYi.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("Level1Button");
            _goScroll.SetActive(true);
        });
        _btnClose.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("Level2Button");
            _goScroll.SetActive(false);
        });
    }
}
