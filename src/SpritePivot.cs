using UnityEngine;

public class SpritePivot : MonoBehaviour {

    public Vector2 pivot;
	// Use this for initialization
	void Start () {
        Sprite mySprite = GetComponent<SpriteRenderer>().sprite;
        Sprite newSprite = Sprite.Create(mySprite.texture, mySprite.textureRect, pivot);
        GetComponent<SpriteRenderer>().sprite = newSprite;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
