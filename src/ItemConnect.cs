/*
 * Component with empty Start, OnDisable and OnDestroy methods; it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemConnect : MonoBehaviour
{
    private void Start()
    {
    }
    private void OnDisable()
    {
    }
    private void OnDestroy()
    {
    }
}
