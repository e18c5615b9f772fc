/*
 * Holds inspector settings only: a target node and a child name format.
 */
using UnityEngine;
using DG.Tweening;

public class ChildControlTool : MonoBehaviour
{
    public Transform controlNode;

    public string nameFormat = "node_{0}";
}
