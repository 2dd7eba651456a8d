/*
 * Serializable pair of a soy prefab and the animation name played for that soy phase.
 */
using System;
using UnityEngine;

[Serializable]
public class AddSoyPhaseData
{
    public GameObject prefSoy;
    public string animationName;
}
