/*
 * A multi-stage gesture input. Each TouchPhaseData entry describes a swipe (up, down or clockwise
 * rotation), how much movement it needs, where its hint appears and which notification it posts
 * when done. While touched, UpdateTouch adds each frame's movement in the required direction to
 * curLength, capped at the stage length, and posts moveEvent if one is set. On reaching the length
 * it posts the stage event, advances index, and schedules the next stage's hint. After the last
 * stage it schedules finishedNotifyEventType instead. GetProgress gives listeners the current
 * stage's fraction.
 */
using UnityEngine;

[System.Serializable]
public class TouchPhaseData
{
    public MoveType type; //上下左右
    public float length; //长度
    public Vector2 touchPos; //触摸位置
    public string notifyEventType; //消息名称
}

public class FryNoodle_Touch : Common_Item
{
    public TouchPhaseData[] touchPhaseData; //手势段
    /// <summary>
    /// Index of the current stage; it reaches touchPhaseData.Length after the final stage.
    /// </summary>
    private int index = 0;
    private float curLength = 0;
    private Vector2 startPos = Vector2.zero;
    public string moveEvent;
    public string finishedNotifyEventType; //消息名称

    private void Start()
    {
        originPos = transform.position;
        state = State.idle;

        Singleton<Tips_Touch>.Instance.Show(touchPhaseData[index].touchPos,touchPhaseData[index].type);
    }

    public float GetProgress()
    {
        // Fraction of the current stage done, from 0 to 1. For example, curLength 1.5 of length 3
        // gives 0.5.
        var data = touchPhaseData[index];
        return curLength / data.length;
    }

    public override void TouchDown()
    {
        startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        state = State.touch;
    }

    public override void UpdateTouch()
    {
        Vector2 endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // startPos is reset to endPos at the end of every update, so dir is only this frame's step
        // and curLength sums the steps.
        Vector2 dir = endPos - startPos;

        var data = touchPhaseData[index];
        switch (data.type)
        {
            case MoveType.up:
                // Only movement in the requested direction counts; frames moving the other way add
                // nothing and subtract nothing.
                if (dir.y > 0)
                {
                    curLength += Mathf.Abs(dir.y);
                }
                break;
            case MoveType.down:
                if (dir.y < 0)
                {
                    curLength += Mathf.Abs(dir.y);
                }
                break;
            case MoveType.rotateRight:
                // Angles are measured around this object. Acos gives 0 to π, and the sign of y
                // extends the range to -π..π. Clockwise motion lowers the angle, so only a drop
                // that stays within one half-plane counts. For example, a start at π/2 and an end
                // at π/4 add π/4.
                Vector2 startDir = startPos - (Vector2)transform.position;
                Vector2 endDir = endPos - (Vector2)transform.position;
                float startAngle = Mathf.Acos(startDir.x / startDir.magnitude);
                startAngle = startDir.y < 0 ? -startAngle : startAngle;
                float endAngle = Mathf.Acos(endDir.x / endDir.magnitude);
                endAngle = endDir.y < 0 ? -endAngle : endAngle;
                if (startAngle > 0 && endAngle > 0 && endAngle < startAngle)
                {
                    curLength += Mathf.Abs(startAngle - endAngle);
                }
                else if(startAngle<0 && endAngle<0 && endAngle < startAngle)
                {
                    curLength += Mathf.Abs(startAngle - endAngle);
                }
                break;
        }

        // The clamp stops a fast swipe from overshooting, and no surplus carries over into the
        // next stage.
        curLength = curLength > data.length ? data.length : curLength;

        if (moveEvent != null && moveEvent !=string.Empty)
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(moveEvent, gameObject));
        }

        if (curLength >= data.length)
        {
            curLength = 0;
            index += 1;
           
            Singleton<Tips_Touch>.Instance.Close();
            if(Singleton<Finger_Tips>.Instance != null)
            {
                Singleton<Finger_Tips>.Instance.CloseFinger();
            }

            // data still refers to the stage just completed, so its own notifyEventType is posted
            // even though index has already advanced.
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(data.notifyEventType, gameObject));

            if (index >= touchPhaseData.Length)
            {
                Debug.Log("完成手势操作");
                Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
                    ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(finishedNotifyEventType, gameObject)));
                state = State.wait;
            }
            else
            {
                // state stays wait until this callback runs, and only then does the next stage's
                // hint appear.
                Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
                {
                    state = State.idle;
                    Singleton<Tips_Touch>.Instance.Show(touchPhaseData[index].touchPos, touchPhaseData[index].type);
                });
                state = State.wait;
            }
        }

        startPos = endPos;
        // Releasing the button mid-stage returns to idle but keeps curLength, so a stage can be
        // finished over several drags.
        if (Input.GetMouseButtonUp(0) && state == State.touch)
        {
            state = State.idle;
        }
    }
}
