/*
 * A gesture-driven step made of phases. Each phase asks the player to drag a set distance in one
 * direction, or to rotate around the object, on that phase's touch area. Ready acts only in the
 * disable state, when listenNotifyEventType arrives, and it shows the first touch area and a
 * direction hint. While the area is touched, UpdateTouch adds up movement in the required
 * direction and scrubs the phase animation by the fraction done. At the target it plays the
 * finished animation, and the completion callback either starts the next phase or, after the last,
 * closes the hints, posts postNotifyEventType and, if set, destroys the object.
 */
using DragonBones;
using System;
using UnityEngine;


[Serializable]
public class WrapDumpingPhaseData
{
    public GameObject objTouch;
    public string animationName;
    public string finishedAnimationName;
    public float moveLength;
    public MoveType moveType;
}
public class FoodMake_Touch : Common_Item {
    public bool destroyOnFinished;
    public string audioName = "刺2";
    public string postNotifyEventType;
    public string listenNotifyEventType;
    public UnityArmatureComponent bone;
    public WrapDumpingPhaseData[] phaseData;
    private float curMoveLength;
    private Vector2 startPos = Vector2.zero;
    /// <summary>
    /// Vector2.zero marks that no release has been recorded; a release stores the pointer here, and
    /// each phase after the first resets it.
    /// </summary>
    private Vector2 lastPos = Vector2.zero;
    private int index;
    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver(listenNotifyEventType, Ready);
    }
    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver(listenNotifyEventType, Ready);
    }
    private void Ready(NotifyEvent evt)
    {
        if (state != State.disable)
        {
            return;
        }
        curMoveLength = 0;
        objTouch = phaseData[index].objTouch;
        objTouch.SetActive(true);
        state = State.idle;
        Singleton<Tips_Touch>.Instance.Show(Vector2.zero, phaseData[index].moveType);
    }

    public override void TouchDown()
    {
        startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        state = State.touch;
        Debug.Log("点中");
    }
    public override void UpdateTouch()
    {
        var mosPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // touchDir is the movement since the previous frame, because startPos is replaced with the
        // current pointer at the end of each call.
        var touchDir = mosPos - startPos;
        var data = phaseData[index];

        switch(data.moveType)
        {
            case MoveType.up:
                if (touchDir.y > 0)
                {
                    // After a release, movement counts only while the pointer is beyond the point
                    // where it was released; with no release recorded, any movement in the
                    // required direction counts.
                    if (lastPos != Vector2.zero && mosPos.y > lastPos.y)
                    {
                        curMoveLength += Mathf.Abs(touchDir.y);
                    }
                    else if (lastPos == Vector2.zero)
                    {
                        curMoveLength += Mathf.Abs(touchDir.y);
                    }
                }
                break;
            case MoveType.down:
                if (touchDir.y < 0)
                {
                    if (lastPos != Vector2.zero && mosPos.y < lastPos.y)
                    {
                        curMoveLength += Mathf.Abs(touchDir.y);
                    }
                    else if (lastPos == Vector2.zero)
                    {
                        curMoveLength += Mathf.Abs(touchDir.y);
                    }
                }
                break;
            case MoveType.right:
                if (touchDir.x > 0)
                {
                    if (lastPos != Vector2.zero && mosPos.x > lastPos.x)
                    {
                        curMoveLength += Mathf.Abs(touchDir.x);
                    }
                    else if (lastPos == Vector2.zero)
                    {
                        curMoveLength += Mathf.Abs(touchDir.x);
                    }
                }
                break;
            case MoveType.left:
                if (touchDir.x < 0)
                {
                    if (lastPos != Vector2.zero && mosPos.x < lastPos.x)
                    {
                        curMoveLength += Mathf.Abs(touchDir.x);
                    }
                    else if (lastPos == Vector2.zero)
                    {
                        curMoveLength += Mathf.Abs(touchDir.x);
                    }
                }
                break;
            case MoveType.rotateRight:
                Vector2 off = startPos - (Vector2)transform.position;
                Vector2 offCur = mosPos - (Vector2)transform.position;

                // Acos of x over length gives the angle from the positive x axis in 0 to pi, and
                // the sign of y extends it to -pi to pi; an offset of (0,1) gives pi/2. A pointer
                // exactly at the object's position yields NaN, and that frame adds nothing.
                float angle = Mathf.Acos(off.x / off.magnitude);
                angle = off.y < 0 ? -angle : angle;

                float angleCur = Mathf.Acos(offCur.x / offCur.magnitude);
                angleCur = offCur.y < 0 ? -angleCur : angleCur;

                // Only a clockwise move within the same half-plane counts, as a decreasing angle:
                // going from 1.0 to 0.8 radians adds 0.2, while a frame that crosses the x axis
                // adds nothing.
                if (angle > 0 && angleCur > 0 && angleCur < angle)
                {
                    curMoveLength += Mathf.Abs(angle - angleCur);
                }
                else if (angle < 0 && angleCur < 0 && angleCur < angle)
                {
                    curMoveLength += Mathf.Abs(angle - angleCur);
                }
                break;
        }
        // Progress is capped at moveLength, so the fraction passed to GotoAndStopByProgress is at
        // most 1.
        curMoveLength = curMoveLength > data.moveLength ? data.moveLength : curMoveLength;
        bone.animation.GotoAndStopByProgress(data.animationName, curMoveLength / data.moveLength);
        startPos = mosPos;
        
        if (curMoveLength >= data.moveLength)
        {
            curMoveLength = 0;
            objTouch.SetActive(false);         
            state = State.wait;
            bone.animation.Play(data.finishedAnimationName, 1);
            bone.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
            // Integer Random.Range excludes the upper bound, so the sound name gets a suffix from
            // 1 to 4.
            int rand = UnityEngine.Random.Range(1, 5);
            Debug.Log("随机播放搓肉的声音");
            Singleton<AudioManager>.Instance.PlayEffect(audioName+rand);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing before the target keeps the accumulated length, so the next drag continues
            // from there.
            lastPos = mosPos;
            state = State.idle;
        }
    }
    private void FinishedAnimation(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                bone.RemoveEventListener(EventObject.COMPLETE, FinishedAnimation);
                index++;
                if (index >= phaseData.Length)
                {
                    Debug.Log("制作完毕");
                    Singleton<Tips_Touch>.Instance.Close();
                    if (Singleton<Finger_Tips>.Instance != null)
                    {
                        Singleton<Finger_Tips>.Instance.CloseFinger();
                    }
                    ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postNotifyEventType, gameObject));
                    state = State.wait;
                    if (destroyOnFinished)
                    {
                        DestroyObject(gameObject);
                    }
                }
                else
                {
                    objTouch = phaseData[index].objTouch;
                    objTouch.SetActive(true);
                    lastPos = Vector2.zero;
                    state = State.idle;
                    Singleton<Tips_Touch>.Instance.Show(Vector2.zero, phaseData[index].moveType);
                }
                break;
        }
    }
}
