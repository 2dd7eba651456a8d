/*
 * Runs a drag-to-cut minigame over an ordered list of phases, where each phase sets the tool to
 * drag, the allowed direction, the drag distance needed and the DragonBones animations to play.
 * Update dispatches on a private state machine. First it waits for a press on the right collider.
 * Then it moves the tool and scrubs the cut animation by the accumulated drag. Once the drag
 * target is reached, the tool can still be moved while the finish animation plays. When that
 * animation reports COMPLETE, the phase index advances and ReadyToCut sets up the next phase.
 * After the last phase, control passes to the Animator or to CutFoodData. The state starts
 * disabled, so Init must be called before any input is handled.
 */
using System;
using DragonBones;
using UnityEngine;

[Serializable]
public class CutPhaseData
{
    /// <summary>
    /// Chooses which collider must be pressed to start a drag: fromTo needs the tool itself
    /// (objWith), peel needs the food object.
    /// </summary>
    public CutType cutType;
    public CutDirection cutDirection;
    /// <summary>
    /// Local offset from this object: it is used as the tool's localPosition, and, added to
    /// transform.position, as the world reference point for range checks, angles and tip placement.
    /// </summary>
    public Vector2 knifePos;
    public Vector3 knifeAngle;
    /// <summary>
    /// World-unit drag distance that finishes the phase; it is also the divisor that turns
    /// accumulated drag into animation progress.
    /// </summary>
    public float cutLength;
    /// <summary>
    /// Used only by leftRight and upDown: while the tool is at least this far from the knife point
    /// on the moving axis, drag is not counted.
    /// </summary>
    public float cutRange;
    public string cutAnimationName;
    public string cutOverAnimationName; //切过后的名字
    public GameObject objWith; //与食物一起移动的物品
}

public class CutFood : MonoBehaviour
{
    #region Property
    public Animator animator;
    public UnityArmatureComponent food;
    /// <summary>
    /// Played in array order; curPhase indexes it and is pinned to its Length after the final
    /// phase.
    /// </summary>
    public CutPhaseData[] cutPhaseData;
    /// <summary>
    /// When true, finishing the final phase records this object's tag through
    /// DataManager.AddSkyFood.
    /// </summary>
    public bool isSave;

    private int curPhase;
    private Vector2 disToObjTouch = Vector2.zero; //和拖动物品之间的距离
    /// <summary>
    /// Drag accumulated in the current phase, clamped to the phase's cutLength and reset to 0 once
    /// that is reached.
    /// </summary>
    private float cutLength = 0;
    /// <summary>
    /// Vector2.zero marks "no previous sample", so the first frame of each drag yields a zero
    /// offset; every path that ends a drag resets it.
    /// </summary>
    private Vector2 lastCutPos = Vector2.zero;
    /// <summary>
    /// The object that was pressed; the grab offset is measured from its position.
    /// </summary>
    private GameObject objTouch;
    private GameObject objWith;//改为预赋值(刀)

    /// <summary>
    /// Update has no case for disable, so nothing reacts to input until ReadyToCut sets wait.
    /// </summary>
    private CutState cutState = CutState.disable;

    /// <summary>
    /// cutOverWait means the tool was released while the finish animation plays; a new press then
    /// returns to cutOver instead of cutting again.
    /// </summary>
    private enum CutState
    {
        wait,
        cutting,
        cutOver,
        finished,
        disable,
        cutOverWait
    }
    #endregion
    /// <summary>
    /// Animator state 0 is the starting state; FinishedAnimation and PeelFood later set 1.
    /// </summary>
    private void Start()
    {
        animator.SetInteger("state", 0);
    }

    public void Init()
    {
        ReadyToCut();
    }

    /// <summary>
    /// finished and disable fall through with no work, which freezes the object.
    /// </summary>
    private void Update()
    {
        switch (cutState)
        {
            case CutState.wait:
            case CutState.cutOverWait:
                UpdateWait();
                break;
            case CutState.cutting:
                UpdateCutting();
                break;
            case CutState.cutOver:
                UpdateKnife();
                break;
            case CutState.finished:
                break;
        }
    }

    /// <summary>
    /// On a left-button press, a 2D raycast under the pointer starts a drag only when it hits the
    /// collider the current phase's cutType expects; any other hit is ignored.
    /// </summary>
    private void UpdateWait()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction);
            if (hit)
            {
                var curPhaseData = cutPhaseData[curPhase];
                switch (curPhaseData.cutType)
                {
                    case CutType.fromTo:
                        if (hit.collider.gameObject == objWith)
                        {
                            Debug.Log("点中" + objWith.name);
                            objTouch = objWith;
                            // Storing pointer minus object position keeps the object from jumping
                            // to the cursor when the drag starts.
                            disToObjTouch =
                                Camera.main.ScreenToWorldPoint(Input.mousePosition) - objTouch.transform.position;
                            cutState = cutState == CutState.cutOverWait ? CutState.cutOver : CutState.cutting;
                        }
                        break;
                    case CutType.peel:
                        if (hit.collider.gameObject == food.gameObject)
                        {
                            Debug.Log("点中" + food.gameObject.name);
                            objTouch = food.gameObject;
                            disToObjTouch =
                                Camera.main.ScreenToWorldPoint(Input.mousePosition) - objTouch.transform.position;
                            cutState = cutState == CutState.cutOverWait ? CutState.cutOver : CutState.cutting;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each frame takes the pointer's world movement since the last frame, moves objWith along the
    /// phase's axis while keeping the grab offset, and adds only the matching movement to
    /// cutLength; after that it updates the animation and checks for release and completion.
    /// </summary>
    private void UpdateCutting()
    {
        var curPhaseData = cutPhaseData[curPhase];
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (lastCutPos == Vector2.zero) lastCutPos = mousePos;
        var offset = mousePos - lastCutPos;
        lastCutPos = mousePos;

        //改变物体的位置
        switch (curPhaseData.cutDirection)
        {
            // Free back-and-forth movement on x that counts only inside cutRange; outside it the
            // grab offset is re-sampled and nothing is added.
            case CutDirection.leftRight:
                Vector2 posLeftRight = objTouch.transform.position;
                posLeftRight.x = mousePos.x - disToObjTouch.x;
                objWith.transform.position = posLeftRight;

                var knifePosLeftRight = curPhaseData.knifePos + (Vector2) transform.position;
                if (Mathf.Abs((posLeftRight - knifePosLeftRight).x) >= curPhaseData.cutRange)
                {
                    disToObjTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                                    objTouch.transform.position;
                }
                else
                {
                    cutLength += Mathf.Abs(offset.x);
                }
                break;
            case CutDirection.upDown:
                // Unlike the other directions, this one starts from objWith's position rather than
                // objTouch's.
                Vector2 posUpDown = objWith.transform.position;
                posUpDown.y = mousePos.y - disToObjTouch.y;
                objWith.transform.position = posUpDown;

                var knifePosUpDown = curPhaseData.knifePos + (Vector2) transform.position;
                if (Mathf.Abs((posUpDown - knifePosUpDown).y) >= curPhaseData.cutRange)
                {
                    disToObjTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                                    objTouch.transform.position;
                }
                else
                {
                    cutLength += Mathf.Abs(offset.y);
                }
                break;
            // Only upward frames move the tool and count; for example, a pointer going from y 1.0
            // to 1.3 adds 0.3. Any other frame goes to IsOutControlArea, which ends the drag if
            // the pointer has left the object.
            case CutDirection.up:
                Vector2 posUp = objTouch.transform.position;
                if (offset.y > 0)
                {
                    posUp.y = mousePos.y - disToObjTouch.y;
                    objWith.transform.position = posUp;
                    cutLength += Mathf.Abs(offset.y);
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.down:
                Vector2 posDown = objTouch.transform.position;
                if (offset.y < 0)
                {
                    posDown.y = mousePos.y - disToObjTouch.y;
                    objWith.transform.position = posDown;
                    cutLength += Mathf.Abs(offset.y);
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.left:
                Vector2 posLeft = objTouch.transform.position;
                if (offset.x < 0)
                {
                    posLeft.x = mousePos.x - disToObjTouch.x;
                    objWith.transform.position = posLeft;
                    cutLength += Mathf.Abs(offset.x);
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.right:
                Vector2 posRight = objTouch.transform.position;
                if (offset.x > 0)
                {
                    posRight.x = mousePos.x - disToObjTouch.x;
                    objWith.transform.position = posRight;
                    cutLength += Mathf.Abs(offset.x);
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            // No movement here; unlimited is driven by pointer angle below.
            case CutDirection.unlimited:
                break;
        }
        // The clamp keeps the progress ratio at no more than 1.
        cutLength = cutLength >= curPhaseData.cutLength ? curPhaseData.cutLength : cutLength;

        //改变动画进度
        if (curPhaseData.cutDirection != CutDirection.unlimited)
        {
            // Play then GotoAndStopByTime scrubs to a fraction of the clip; for example, cutLength
            // 1.5 of 3 with a 2 s clip stops at 1 s.
            var curAnima = food.animation.Play(curPhaseData.cutAnimationName, 1);
            float time = cutLength/curPhaseData.cutLength*curAnima.totalTime;
            food.animation.GotoAndStopByTime(curPhaseData.cutAnimationName, time);
        }
        else
        {
            // Only a pointer left of the knife point counts. Atan of y/x is clamped to ±45 and
            // shifted to −90..0, so per runs 0..1. For example, (−1,−1) gives per 0, level gives
            // 0.5, and (−1,1) gives 1. Vertical movement is what fills cutLength.
            var toKnifeDis = mousePos - (curPhaseData.knifePos + (Vector2)transform.position);
            if (toKnifeDis.x < 0)
            {
                float angle = Mathf.Atan(toKnifeDis.y / toKnifeDis.x) * 180 / Mathf.PI;
                angle = angle < -45 ? -45 : angle;
                angle = angle > 45 ? 45 : angle;
                angle -= 45;
                float per = Mathf.Abs(angle / 90);
                var curAnima = food.animation.Play(curPhaseData.cutAnimationName, 1);
                float time = per*curAnima.totalTime;
                food.animation.GotoAndStopByTime(curPhaseData.cutAnimationName, time);
                cutLength += Mathf.Abs(offset.y);
            }
            else
            {
                IsOutControlArea();
            }
        }

        // The release is checked before completion, so a drag that both ends and completes on one
        // frame still ends in cutOver.
        if (Input.GetMouseButtonUp(0))
        {
            lastCutPos = Vector2.zero;
            cutState = CutState.wait;
        }
        // The COMPLETE listener is attached before the finish animation starts, so
        // FinishedAnimation receives that animation's end.
        if (cutLength >= curPhaseData.cutLength)
        {
            Debug.Log("切完");
            Singleton<Tips_Touch>.Instance.Close();
            switch (curPhaseData.cutType)
            {
                case CutType.fromTo:
                    Singleton<AudioManager>.Instance.PlayEffect("切");
                    break;
                case CutType.peel:
                    Singleton<AudioManager>.Instance.PlayEffect("剥虾");
                    break;
            }
            cutLength = 0;
            food.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
            food.animation.Play(curPhaseData.cutOverAnimationName, 1);
            cutState = CutState.cutOver;
        }
    }

    /// <summary>
    /// Repeats UpdateCutting's movement rules without adding to cutLength, so during the finish
    /// animation the tool can be moved but nothing advances.
    /// </summary>
    public void UpdateKnife()
    {
        var curPhaseData = cutPhaseData[curPhase];
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (lastCutPos == Vector2.zero) lastCutPos = mousePos;
        var offset = mousePos - lastCutPos;
        lastCutPos = mousePos;

        //改变物体的位置
        switch (curPhaseData.cutDirection)
        {
            case CutDirection.leftRight:
                Vector2 posLeftRight = objTouch.transform.position;
                posLeftRight.x = mousePos.x - disToObjTouch.x;
                objWith.transform.position = posLeftRight;

                Vector2 knifePosLeftRight = curPhaseData.knifePos + (Vector2)transform.position;
                if (Mathf.Abs((posLeftRight - knifePosLeftRight).x) >= curPhaseData.cutRange)
                {
                    disToObjTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                                    objTouch.transform.position;
                }
                break;
            case CutDirection.upDown:
                Vector2 posUpDown = objWith.transform.position;
                posUpDown.y = mousePos.y - disToObjTouch.y;
                objWith.transform.position = posUpDown;
                Vector2 knifePosUpDown = curPhaseData.knifePos + (Vector2)transform.position;
                if (Mathf.Abs((posUpDown - knifePosUpDown).y) >= curPhaseData.cutRange)
                {
                    disToObjTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                                    objTouch.transform.position;
                }
                break;
            case CutDirection.up:
                Vector2 posUp = objTouch.transform.position;
                if (offset.y > 0)
                {
                    posUp.y = mousePos.y - disToObjTouch.y;
                    objWith.transform.position = posUp;
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.down:
                Vector2 posDown = objTouch.transform.position;
                if (offset.y < 0)
                {
                    posDown.y = mousePos.y - disToObjTouch.y;
                    objWith.transform.position = posDown;
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.left:
                Vector2 posLeft = objTouch.transform.position;
                if (offset.x < 0)
                {
                    posLeft.x = mousePos.x - disToObjTouch.x;
                    objWith.transform.position = posLeft;
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.right:
                Vector2 posRight = objTouch.transform.position;
                if (offset.x > 0)
                {
                    posRight.x = mousePos.x - disToObjTouch.x;
                    objWith.transform.position = posRight;
                }
                else
                {
                    IsOutControlArea();
                }
                break;
            case CutDirection.unlimited:
                break;
        }

        if (Input.GetMouseButtonUp(0))
        {
            lastCutPos = Vector2.zero;
            // Release here goes to cutOverWait, so the next press resumes cutOver rather than
            // cutting.
            cutState = CutState.cutOverWait;
        }
    }
    /// <summary>
    /// Re-samples the grab offset, then ends the drag if the pointer is over nothing or over a
    /// collider other than objTouch: cutOver becomes cutOverWait, and anything else becomes wait.
    /// </summary>
    public void IsOutControlArea()
    {
        disToObjTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                        objTouch.transform.position;
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction);
        if (hit)
        {
            if (hit.collider.gameObject != objTouch)
            {
                lastCutPos = Vector2.zero;
                cutState = cutState == CutState.cutOver ? CutState.cutOverWait : CutState.wait;
            }
        }
        else
        {
            lastCutPos = Vector2.zero;
            cutState = cutState == CutState.cutOver ? CutState.cutOverWait : CutState.wait;
        }
    }

    /// <summary>
    /// Hides the previous phase's tool and shows the current one at the phase's local angle and
    /// position. It shows a direction tip for every direction except upDown and leftRight, then
    /// clears the sample and waits for a press.
    /// </summary>
    public void ReadyToCut()
    {
        var curPhaseData = cutPhaseData[curPhase];

        if (objWith != null)
            objWith.SetActive(false);

        objWith = curPhaseData.objWith;
        objWith.SetActive(true);
        objWith.transform.localRotation = Quaternion.Euler(curPhaseData.knifeAngle);
        objWith.transform.localPosition = curPhaseData.knifePos;
        switch (curPhaseData.cutDirection)
        {
            case CutDirection.upDown:
                break;
            case CutDirection.leftRight:
                break;
            case CutDirection.up:
                var worldPosUp = curPhaseData.knifePos + (Vector2) transform.position;
                Singleton<Tips_Touch>.Instance.Show(worldPosUp, MoveType.up);
                break;
            case CutDirection.down:
                var worldPosDown = curPhaseData.knifePos + (Vector2) transform.position;
                Singleton<Tips_Touch>.Instance.Show(worldPosDown, MoveType.down);
                break;
            case CutDirection.left:
                var worldPosLeft = curPhaseData.knifePos + (Vector2) transform.position;
                Singleton<Tips_Touch>.Instance.Show(worldPosLeft, MoveType.left);
                break;
            case CutDirection.right:
                var worldPosRight = curPhaseData.knifePos + (Vector2) transform.position;
                Singleton<Tips_Touch>.Instance.Show(worldPosRight, MoveType.right);
                break;
            case CutDirection.unlimited:
                // The unlimited tip sits two units left of the knife point, shifted by (1,−1),
                // with angle 45.
                var worldPos = curPhaseData.knifePos + (Vector2) transform.position + Vector2.left*2;
                Singleton<Tips_Touch>.Instance.ShowGoBack(worldPos + new Vector2(1, -1), 45);
                break;
        }
        lastCutPos = Vector2.zero;
        cutState = CutState.wait;
    }

    /// <summary>
    /// Advances CutFoodData, which may instantiate the next prefab, and destroys this object.
    /// </summary>
    public void FinishedCut()
    {
        Singleton<CutFoodData>.Instance.NextCutPhase();
        DestroyObject(gameObject);
    }

    void FinishedAnimation(string type, EventObject eventObj)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                Debug.Log("完成");
                // Removing the listener first keeps a later COMPLETE from another animation from
                // advancing the phase again.
                food.RemoveEventListener(EventObject.COMPLETE, FinishedAnimation);
                curPhase++;
                if (curPhase >= cutPhaseData.Length)
                {
                    if (isSave)
                        Singleton<DataManager>.Instance.AddSkyFood(tag);

                    // If CutFoodData has more prefabs, advancing is left to Animator state 1. On
                    // the last prefab it advances directly, and because IsTheLast was true,
                    // NextCutPhase posts GAME_FINISHED.
                    if (!Singleton<CutFoodData>.Instance.IsTheLast())
                    {
                        animator.SetInteger("state", 1);
                    }
                    else
                    {
                        Singleton<CutFoodData>.Instance.NextCutPhase();
                    }

                    // Pinning curPhase and setting finished stops all further Update work.
                    curPhase = cutPhaseData.Length;
                    cutState = CutState.finished;
                }
                else
                {
                    ReadyToCut();
                }
                break;
        }
    }
}
