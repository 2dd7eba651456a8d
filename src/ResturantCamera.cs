/*
 * After Follow is called, the camera eases each frame toward the followed object's x while keeping
 * its own y and z, clamped to minX..maxX. Until then it stays in wait and does nothing.
 */
using UnityEngine;

public class ResturantCamera : Singleton<ResturantCamera>
{
    public float minX;
    public float maxX = 57.6f;
    private GameObject objFollow;
    private CameraState cameraState;

    enum CameraState
    {
        wait,
        follow,
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch(cameraState)
        {
            case CameraState.follow:
                UpdateFollow();
                break;
        }
	}

    void UpdateFollow()
    {
        Vector2 pos = transform.position;
        Vector2 otherPos = objFollow.transform.position;
        otherPos.y = pos.y;
        // The lerp factor is deltaTime*5. At 0.02 s per frame it covers a tenth of the gap, so
        // from x 0 toward 10 the camera moves to 1.
        Vector3 target = Vector2.Lerp(pos, otherPos, Time.deltaTime * 5);
        target.z = transform.position.z;
        if (target.x <= minX)
        {
            target.x = minX;
        }
        if (target.x >= maxX)
        {
            target.x = maxX;
        }
        transform.position = target;
    }

    public void Follow(GameObject objFollow)
    {
        this.objFollow = objFollow;
        cameraState = CameraState.follow;
    }
}
