/*
 * Checks how a game start seeds default progress into PlayerPrefs and the game singletons, and how
 * a later start reads it back. Each test calls Start first; the second test edits PlayerPrefs and
 * calls Restart to simulate the next launch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartSeedsTheProgress()
    {
        Start();

        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxLV"));
        Assert.Equal(51, GameManager.Instance.ListLevelInfos.Count);
        Assert.True(GameManager.Instance.ListLevelInfos[0].IsOpen);
        Assert.False(GameManager.Instance.ListLevelInfos[1].IsOpen);
        Assert.Equal(new[] { 3, 1, 1, 2, 2, 1 }, GameData.Instance.ArrayShipState);
        Assert.Equal(new[] { 3, 2, 2, 2, 2, 2, 2, 2 }, GameData.Instance.ArrayDroneState);
        Assert.Equal(17, GameData.DataAchievements.ArrayAchievements.Length);
        Assert.Equal(18, GameData.DataDailyQuest.ListDailyQuests.Count);
        Assert.Equal(6, GameData.Instance.PiDatas.ShipInfos.Count);
        Assert.All(GameData.Instance.PiDatas.ShipInfos, p => Assert.Equal(1, p.Level));
    }

    [Fact]
    public void SecondStartReadsTheProgressBack()
    {
        Start();
        // These values differ from the seeded ones (100 coins, ship state 1), so reading them back
        // proves they were loaded rather than reseeded. The "Ship2" key is checked at
        // ArrayShipState[1], so key numbers are one-based.
        PlayerPrefs.SetInt("Coin", 250);
        PlayerPrefs.SetInt("Ship2", 3);
        string levels = PlayerPrefs.GetString("AllLevel");

        Restart();

        Assert.Equal(250, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(250, GameManager.Instance.TotalCoin);
        Assert.Equal(3, GameData.Instance.ArrayShipState[1]);
        Assert.Equal(levels, PlayerPrefs.GetString("AllLevel"));
    }

    [Fact]
    public void ShortLevelListIsPaddedWithLevelOneOpen()
    {
        // One saved level, closed, with score 5. Start must keep the score, force level one open
        // and add 50 closed levels to reach 51.
        PlayerPrefs.SetString("AllLevel", "{\"Items\":[{\"Level\":\"1\",\"Score\":5,\"IsOpen\":false}]}");

        Start();

        Assert.Equal(51, GameManager.Instance.ListLevelInfos.Count);
        Assert.True(GameManager.Instance.ListLevelInfos[0].IsOpen);
        Assert.Equal(5, GameManager.Instance.ListLevelInfos[0].Score);
        Assert.Equal(1, GameManager.Instance.ListLevelInfos.Count(l => l.IsOpen));
    }
}
