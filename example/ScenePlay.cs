/*
 * Wiring of the play states: the Pause page's confirmation popup (Restart and Map ask first).
 */
public static partial class Scene
{
    static partial void WirePlay()
    {
        Pause pause = PageOf(global::Page.Pause).GetComponent<Pause>();
        pause.PuDefine = Make<PopupDefinePause>("PopupDefinePause", pause.transform);
    }
}
