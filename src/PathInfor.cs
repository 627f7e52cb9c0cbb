/*
 * Serializable named path holding an index and ordered Vector3 points.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PathInfor
{
    public string PathName;
    public int PathIndex;
    public List<Vector3> Points; 

}
