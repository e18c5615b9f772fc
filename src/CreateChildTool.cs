/*
 * Holds inspector settings only: parent, sample to copy, count and a flag.
 */
using UnityEngine;
using DG.Tweening;

public class CreateChildTool : MonoBehaviour
{
    public Transform parentForSet;
    public Transform sampleForCreate;
    public int createNumber;
    public bool flashback;

}
