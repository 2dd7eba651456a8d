/*
 * Zooms the main camera. SetDestScale takes its orthographicSize from where it stands to its
 * original size times scale over the given seconds, and RecoverScale puts the original size back.
 */
using UnityEngine;

public class CameraScale : Singleton<CameraScale>
{
    private bool hasOriginSize;
    private float originSize;
    private float fromSize;
    private float destSize;
    private float duration;
    private float curTime;
    private bool scaling;

    public void SetDestScale(float scale, float seconds)
    {
        Camera cam = Camera.main;
        if (!hasOriginSize)
        {
            originSize = cam.orthographicSize;
            hasOriginSize = true;
        }
        fromSize = cam.orthographicSize;
        destSize = originSize * scale;
        duration = seconds;
        curTime = 0;
        scaling = true;
    }

    public void RecoverScale()
    {
        scaling = false;
        if (hasOriginSize)
        {
            Camera.main.orthographicSize = originSize;
        }
    }

    void Update()
    {
        if (!scaling)
        {
            return;
        }
        curTime += Time.deltaTime;
        float progress = duration <= 0 ? 1 : Mathf.Clamp01(curTime / duration);
        Camera.main.orthographicSize = fromSize + (destSize - fromSize) * progress;
        if (progress >= 1)
        {
            scaling = false;
        }
    }
}
