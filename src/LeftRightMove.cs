/*
 * Moves its object back and forth horizontally at one unit per second, turning right at or below x
 * = leftX and left at or above x = 8; until it first reaches a bound it moves right.
 */
using UnityEngine;

public class LeftRightMove : MonoBehaviour {

    /// <summary>
    /// Never assigned, so the left bound is 0.
    /// </summary>
    float leftX;
    float moveSpeed = 1f;
    float rightX = 8;
    private BarrierDirection barrierDirection = BarrierDirection.disable;
	
    enum BarrierDirection
    {
        toLeft,
        toRight,
        disable
    }
	public void Update () {

        if (transform.position.x <= leftX)
        {
            barrierDirection = BarrierDirection.toRight;
        }
        if (transform.position.x >= rightX)
        {
            barrierDirection = BarrierDirection.toLeft;
        }
        switch (barrierDirection)
        {
            case BarrierDirection.toLeft:
                transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                break;
            case BarrierDirection.toRight:
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                break;
            case BarrierDirection.disable:
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                break;
        }
	}
}
