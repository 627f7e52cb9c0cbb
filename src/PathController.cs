/*
 * Holds the scene's enemy paths; LevelManager and EnemyController pick them by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathController : MonoBehaviour
{
    public List<PathInfor> Paths;
}
