/*
 * The quest page's part of the scene: the achievement tab with rows 1-17 and their reward tiers
 * (what the counter at Id-1 counts, three tiers each), the daily tab with its row prefab, the tab
 * buttons and the close button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static readonly string[] AchiNames =
    {
        "Enemies destroyed in classic mode", "Enemies destroyed in endless mode", "Boss B1 defeated",
        "Boss B3 defeated", "Boss B4 defeated", "Boss B5 defeated", "Not counted", "Not counted",
        "Drones bought", "Levels 10, 20 and 35 reached", "Ship upgrades", "Ships at level 10",
        "Levels completed", "Games lost", "Not counted", "Not counted", "Revives"
    };

    static readonly int[][] AchiTotals =
    {
        new[] { 100, 500, 2000 }, new[] { 100, 500, 2000 }, new[] { 1, 3, 10 }, new[] { 1, 3, 10 },
        new[] { 1, 3, 10 }, new[] { 1, 3, 10 }, new[] { 1, 3, 10 }, new[] { 1, 3, 10 }, new[] { 1, 3, 7 },
        new[] { 1, 1, 1 }, new[] { 5, 20, 50 }, new[] { 1, 3, 6 }, new[] { 5, 15, 35 },
        new[] { 5, 20, 50 }, new[] { 1, 3, 10 }, new[] { 1, 3, 10 }, new[] { 1, 5, 20 }
    };

    static partial void WireQuest()
    {
        QuestManager q = PageOf(global::Page.Quest).GetComponent<QuestManager>();
        Transform content = Field<Transform>(q, "ContentAchievement");
        content.SetParent(Field<GameObject>(q, "ScrollAchieve").transform, false);
        Field<Transform>(q, "ContentDaily").SetParent(Field<GameObject>(q, "ScrollDaily").transform, false);
        Labelled(Field<Button>(q, "BtnAchi"));
        Labelled(Field<Button>(q, "BtnDaily"));
        Field<Button>(q, "BtnClose").onClick.AddListener(q.CloseClick);

        for (int id = 1; id <= 17; id++)
        {
            ItemAchi row = Make<ItemAchi>("ItemAchi" + id, content);
            row.Id = id;
            CoinRewardData data = ScriptableObject.CreateInstance<CoinRewardData>();
            data.name = "Achieve" + id;
            data.MissionName = AchiNames[id - 1];
            data.Total = AchiTotals[id - 1];
            data.CoinRewards = new[] { 100, 300, 1000 };
            data.Request = System.Array.ConvertAll(data.Total, n => data.MissionName + ": " + n);
            row.CoinReward = data;
            row.TxtMission.text = data.MissionName;
            Labelled(row.BtnGo);
            row.gameObject.SetActive(true);
        }

        ItemDailyNew daily = Make<ItemDailyNew>("ItemDailyNew", Engine.PrefabRoot);
        Labelled(daily.BtnReward).gameObject.SetActive(false);
        daily.gameObject.SetActive(true);
        Set(q, "ItemDaily", daily.gameObject);
    }

    // A button as the editor makes it: an Image on it and a text label under it.
    static Button Labelled(Button b)
    {
        b.gameObject.AddComponent<Image>();
        GameObject label = new GameObject("Text");
        label.transform.SetParent(b.transform, false);
        label.AddComponent<TextMeshProUGUI>();
        return b;
    }
}
