/*
 * Drives the hint finger in two modes: a DOTween slide toward a target, which can loop forever, or
 * an orbit around a point that Update advances every frame. Start records the starting position
 * and finds the child named Finger, which the orbit needs. CloseFinger stops the slide, hides the
 * object and ends the orbit.
 */
using UnityEngine;
using DG.Tweening;

public class Finger_Tips : Singleton<Finger_Tips>
{
    private Vector2 _originPos;
    private Tweener _tweener;
    private bool _isRotate;
    private Transform _childTrans;
    private Vector2 _rotateCenter;

    // Start is called before the first frame update
    void Start()
    {
        _originPos = transform.position;
        _childTrans = transform.Find("Finger");
    }

    // Update is called once per frame
    void Update()
    {
        if (_isRotate)
        {
            // The body orbits the pivot 3 degrees clockwise each frame while the child turns 3
            // degrees back, so the finger keeps the same on-screen angle as it circles.
            transform.RotateAround(_rotateCenter, Vector3.forward, -3.0f);
            _childTrans.Rotate(Vector3.forward, 3.0f);
        }
    }


    public void ShowFinger(Vector2 endPos, float time, bool loop = true)
    {
        gameObject.SetActive(true);
        if(loop)
        {
            // SetLoops(-1) repeats the slide without end, and each loop starts again from where
            // the finger stood when the tween began.
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        }
        else
        {
            _tweener = transform.DOMove(endPos, time);
        }
    }
  
    public void ShowFinger(Vector2 startPos, Vector2 endPos, float time, bool loop = true)
    {
        gameObject.SetActive(true);
        transform.position = startPos;
        if (loop)
        {
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        }
        else
        {
            _tweener = transform.DOMove(endPos, time);
        }
    }

    public void ShowRotateFinger(Vector2 pos)
    {
        gameObject.SetActive(true);
        _rotateCenter = pos;
        // Starting one unit up and one unit right puts the finger on a circle of radius about 1.41
        // around pos, which Update then traces.
        transform.position = pos + new Vector2(1.0f, 1.0f);
        _isRotate = true;
    }
    public void CloseFinger()
    {
        _tweener.Kill();
        gameObject.SetActive(false);
        _isRotate = false;
    }
}
