/*
 * Scrolls a mesh's texture upward at Speed units per second, keeps the x offset at zero and resets
 * the offset on enable.
 */
using UnityEngine;

public class ScrollLaser : MonoBehaviour
{
    [SerializeField] MeshRenderer Mesh;
    [SerializeField] float Speed;
    Vector2 vtScroll;
    private void OnEnable()
    {
        Mesh.material.mainTextureOffset = Vector2.zero;
    }
    // Update is called once per frame
    void Update()
    {
        ScrollBackground();
    }
    void ScrollBackground()
    {
        // Renderer.material returns the renderer's own material instance, so only this mesh
        // scrolls.
        Mesh.material.mainTextureOffset += (Time.deltaTime * Vector2.up * Speed);
        vtScroll.x = 0;
        vtScroll.y = Mesh.material.mainTextureOffset.y;
        Mesh.material.mainTextureOffset = vtScroll;
    }
}
