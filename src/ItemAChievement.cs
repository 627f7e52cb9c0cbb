using UnityEngine;

/// <summary>
///  UI update for Achievement
/// </summary>
public class ItemAChievement : MonoBehaviour
{
}
