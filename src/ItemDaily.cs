using UnityEngine;

/// <summary>
/// Update UI item Daily Reward
/// </summary>
public class ItemDaily : MonoBehaviour
{
}
