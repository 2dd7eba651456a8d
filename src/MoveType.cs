/*
 * The gestures that the hints show and the touch scripts wait for.
 */
public enum MoveType
{
    up,
    down,
    left,
    right,
    rotateLeft,
    rotateRight
}
