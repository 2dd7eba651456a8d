/*
 * A lid with a click hint shown at Start. When released on its hit target, which must carry a
 * MakeBean_Blender, it puts the blender into idle, closes the hint, plays a sound and destroys
 * itself.
 */
using UnityEngine;

public class MakeBean_BlenderCover : Common_Item
{
    private void Start()
    {
        originPos = transform.position;
        state = State.idle;

        
            Singleton<Tips_Touch>.Instance.ShowClick(objTouch.transform.position + Vector3.up);
        
    }

    public override void TouchDown()
    {
        base.TouchDown();
       
    }

    public override void TouchUpOnHit()
    {
        objHit.GetComponent<MakeBean_Blender>().Idle();
        Singleton<Tips_Touch>.Instance.Close();
        Singleton<AudioManager>.Instance.PlayEffect("摆1", false);
        DestroyObject(gameObject);
    }

   
}
