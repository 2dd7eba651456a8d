/*
 * A serializable pair of a name and a prefab, so lists of addable foods can be edited in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class AddFoodData
{
    //食物的名称
    public string skyFoodName;
    public GameObject prefObj;
}
