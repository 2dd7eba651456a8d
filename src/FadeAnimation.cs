using UnityEngine;
using DragonBones;
public class FadeAnimation : MonoBehaviour
{
    public  UnityArmatureComponent bones;
    void Start()
    {
	    bones.animation.FadeIn("talk",-1,0,0,"mixTalk",AnimationFadeOutMode.SameGroup);	    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
