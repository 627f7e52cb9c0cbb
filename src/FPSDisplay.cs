/*
 * Draws a debug overlay each GUI pass with a smoothed frame time, the matching frame rate and
 * GameManager's current level.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moves the average 10% toward each new frame time, so a 16 ms average and a 26 ms frame
        // give 17 ms.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(90, 0, w, h * 4 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1, 1, 1);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);

        Rect rect2 = new Rect(100, 20, w, h * 4 / 100);
        GUI.Label(rect2, " Level " + GameManager.Instance.LevelCurrent, style);
    }
}
