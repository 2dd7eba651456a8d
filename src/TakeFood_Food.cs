/*
 * Records its starting position in originPos and starts idle.
 */
using UnityEngine;

public class TakeFood_Food : Common_Item
{
    void Start ()
    {
        originPos = transform.position;
        state = State.idle;
    }
}
