/*
 * How a food is cut: with the knife dragged from one side to the other, or by pulling the food
 * itself; and the direction that each cut must be dragged in.
 */
public enum CutType
{
    fromTo,
    peel
}

public enum CutDirection
{
    leftRight,
    upDown,
    up,
    down,
    left,
    right,
    unlimited
}
