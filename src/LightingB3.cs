/*
 * Keeps a pooled lightning collider off until 0.15 s after each enable, and turns it off again on
 * disable.
 */
using UnityEngine;

public class LightingB3 : MonoBehaviour
{
    BoxCollider2D Box;

    private void Awake()
    {
        Box = GetComponent<BoxCollider2D>();
        Box.enabled = false;
    }

    private void OnEnable()
    {
        Invoke("ActiveBox", 0.15f);
    }

    void ActiveBox()
    {
        Box.enabled = true;
    }

    void OnDisable()
    {
        Box.enabled = false;
    }
}
