/*
 * The level map and ship select: picking a level, choosing ship and drone, and the launch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Looked up on every access, so each test sees the pages of its own scene.
    /// </summary>
    static ArcadeMapPage Map => Scene.PageOf(Page.Map).GetComponent<ArcadeMapPage>();
    static SelectShipNew Select => Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>();

    /// <summary>
    /// Finds the named child under the page, invokes its Button like a tap, then runs 0.5 s so the
    /// page change can finish.
    /// </summary>
    static void Click(Transform page, string button)
    {
        Scene.Child(page, button).GetComponent<Button>().onClick.Invoke();
        Run(0.5f);
    }

    [Fact]
    public void OpenLevelLeadsToShipSelectLockedOneAndAScrollDoNot()
    {
        // Saved in the same form that OpenLevels writes, here for three levels, so level 4 stays
        // locked.
        PlayerPrefs.SetInt("MaxLV", 3);
        PlayerPrefs.SetString("AllLevel", "{\"Items\":[{\"Level\":\"1\",\"IsOpen\":true},{\"Level\":\"2\",\"IsOpen\":true},{\"Level\":\"3\",\"IsOpen\":true}]}");
        Start();
        OpenMap();
        Assert.Equal("PanelMap", Scene.Shown());
        // Items is zero-based, so Items[6] is level 7. A normalized vertical position above 0
        // means the list is not scrolled to the bottom.
        Assert.True(Map.Items[6].IsBoss);
        Assert.True(Map.ScrollRect.verticalNormalizedPosition > 0);

        // Level 4 lies past MaxLV 3, so the tap leaves the map shown.
        TapLevel(4);
        Assert.Equal("PanelMap", Scene.Shown());

        // A press on level 2 that scrolls the list: the pointer-up comes as the drag starts, no click.
        Map.Items[1].OnPointerDown(new PointerEventData(null));
        Map.Items[1].OnPointerUp(new PointerEventData(null) { dragging = true });
        Run(0.5f);
        Assert.Equal("PanelMap", Scene.Shown());

        // A plain tap on an open level sets the current level and Classic mode before ship select
        // opens.
        TapLevel(2);
        Assert.Equal("PanelSelectShip", Scene.Shown());
        Assert.Equal(2, GameManager.Instance.LevelCurrent);
        Assert.Equal(GameManager.TypeModeGame.Classic, GameManager.Instance.TypeMode);
    }

    [Fact]
    public void EndlessOpensShipSelectAndCloseReturnsToTheMap()
    {
        Start();
        OpenMap();
        Click(Map.transform, "EndlessObj");
        Assert.Equal("PanelSelectShip", Scene.Shown());
        Assert.Equal(GameManager.TypeModeGame.Endless, GameManager.Instance.TypeMode);

        // BtnClose goes back to the map, not to Home, and the map's HomeObj then returns to Home.
        Click(Select.transform, "BtnClose");
        Assert.Equal("PanelMap", Scene.Shown());
        Click(Map.transform, "HomeObj");
        Assert.Equal("PanelHome", Scene.Shown());
    }

    [Fact]
    public void LockedShipDisablesPlayAndShowsShop()
    {
        Start();
        OpenMap();
        TapLevel(1);
        // The first ship, index 0, is owned at the start, so Play is enabled and the shop button
        // is hidden.
        Assert.True(Select.BtnPlay.interactable);
        Assert.False(Select.BtnShop.gameObject.activeSelf);

        // Negative dx moves to the next ship, so idCat goes from 0 to 1. That ship is not owned,
        // so Play turns off and the shop button turns on.
        Swipe(Select.ScrollLoopC, -300);
        Assert.Equal(1, Select.idCat);
        Assert.False(Select.BtnPlay.interactable);
        Assert.True(Select.BtnShop.gameObject.activeSelf);
        Assert.True(Select.ScrollLoopC.transform.GetChild(1).GetChild(1).gameObject.activeSelf);

        Select.BtnShop.onClick.Invoke();
        Run(1f);
        Assert.Equal("PanelShop", Scene.Shown());
    }

    [Fact]
    public void ShipSixBecomesBuyableWhenTheOtherFiveAreOwned()
    {
        // Ships 2 to 5 are saved as 3, the owned state; with ship 1 that makes five owned ships.
        for (int i = 2; i <= 5; i++)
        {
            PlayerPrefs.SetInt("Ship" + i, 3);
        }
        Start();
        OpenMap();
        TapLevel(1);
        // Opening ship select alone saves Ship6 as 2, the buyable state.
        Assert.Equal(2, PlayerPrefs.GetInt("Ship6"));

        // Positive dx moves back from index 0 and wraps to the last of the six ships, index 5,
        // which still needs buying.
        Swipe(Select.ScrollLoopC, 300);
        Assert.Equal(5, Select.idCat);
        Assert.False(Select.BtnPlay.interactable);
        Assert.True(Select.BtnShop.gameObject.activeSelf);
    }

    [Fact]
    public void LaunchShowsHudSpawnsShipAndStartsPlaying()
    {
        Start();
        OpenMap();
        TapLevel(1);
        Select.BtnPlay.onClick.Invoke();
        Run(1f);

        Assert.Equal("PanelGamePlay", Scene.Shown());
        GamePlay hud = GamePlay.Instance;
        // Two spaces, exactly as the HUD text is written.
        Assert.Equal("Level  1", hud.TextLevel.text);
        Assert.Equal("0", hud.TextScore.text);
        Assert.Equal("0", hud.TextCoin.text);
        // The ship model is the parent of the first MeshRenderer under the player; its name shows
        // the first ship, and it must come from the Ship pool.
        Transform ship = Scene.Player.GetComponentInChildren<MeshRenderer>().transform.parent;
        Assert.StartsWith("S1", ship.name);
        Assert.True(PoolManagerController.Ship.IsSpawned(ship));
        Assert.Equal(Vector3.down * 3.5f, Scene.Player.transform.position);
        Assert.NotNull(Object.FindObjectOfType<D1>());
        // GetInt returns -1 when the key is missing, so 0 means the launch saved the first drone,
        // which matches the D1 found above.
        Assert.Equal(0, PlayerPrefs.GetInt("IdDrone", -1));
        Assert.Equal(GameState.Playing, GameManager.Instance.GameStates);
    }
}
