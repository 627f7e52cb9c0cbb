/*
 * Menus wiring: the loading curtain up at start, the settings page's toggles, and the gift-code
 * page pointed at the gift-code stand-in on this machine (stubs/GiftCodeServer).
 */
using UnityEngine;

public static partial class Scene
{
    // Where the start looks for the gift-code stand-in; tests point the page at their own.
    public const string GiftCodeServer = "http://127.0.0.1:5080";

    static partial void WireMenus()
    {
        UI.Loading.gameObject.SetActive(true);
        Setting setting = UI.ListUI[5].GetComponent<Setting>();
        setting.BtnSound = Toggle("BtnSound", setting.transform);
        setting.BtnMusic = Toggle("BtnMusic", setting.transform);
        setting.BtnContro = Toggle("BtnContro", setting.transform);
        UI.GiftCodePage.ServerAddress = GiftCodeServer;
    }

    static ToggleButton Toggle(string name, Transform parent)
    {
        ToggleButton toggle = Make<ToggleButton>(name, parent);
        toggle.gameObject.SetActive(true);
        return toggle;
    }
}
