using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Its own button toggles an expanding menu: items start scaled to zero, opening tweens each item
/// to the matching _trans position and full scale, and closing sends them back to local zero at
/// zero scale. An optional mini-game panel slides to x = -460 while open and back to its saved x
/// when closed.
/// </summary>
public class UIMoreMgr : MonoBehaviour {

    [SerializeField] private Transform[] _trans;
    [SerializeField] private Transform[] _Items;

    [SerializeField] private GameObject _goMiniGame;

    private Button _btn;
    private bool _isShow;
    private float _miniGamePosX;

    // Use this for initialization
    void Start () {
        if(_goMiniGame != null)
        {
            // The starting x is saved so closing can return the panel exactly there.
            _miniGamePosX = _goMiniGame.GetComponent<RectTransform>().anchoredPosition.x;
        }
        _btn = GetComponent<Button>();
        // Index i is used for both _Items and _trans, so _trans needs at least as many entries as
        // _Items.
        for (var i = 0; i < _Items.Length; i++)
        {
            _Items[i].localScale = Vector3.zero;
        }
        _btn.onClick.AddListener(() => {
            Singleton<AudioManager>.Instance.PlayEffect("Level1Button");
            _isShow = !_isShow;
            if (_isShow)
            {
                for (var i = 0; i < _Items.Length; i++)
                {
                    _Items[i].DOLocalMove(_trans[i].localPosition, 0.2f);
                    // Open grows in 0.5 s while the move takes 0.2 s; close shrinks faster, in 0.3
                    // s.
                    _Items[i].DOScale(Vector3.one, 0.5f);
                }
            }
            else
            {
                for(var i = 0; i < _Items.Length; i++)
                {
                    _Items[i].DOLocalMove(Vector3.zero, 0.2f);
                    _Items[i].DOScale(Vector3.zero, 0.3f);
                }
            }

            if(_goMiniGame != null)
            {
                if (_isShow)
                {
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(-460f, 0.2f);
                }else
                {
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(_miniGamePosX, 0.2f);
                }
            }
            
        });
	}

}
