/*
 * The start: builds the first scene as the engine would, runs a few seconds of game time and prints
 * what the player sees: the page shown, the coins and the highest level reached.
 */
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Run(3f);
        GameData data = GameData.Instance;
        Debug.Log("Page shown: " + Scene.Shown());
        Debug.Log("Coins: " + PlayerPrefs.GetInt("Coin"));
        Debug.Log("Highest level: " + PlayerPrefs.GetInt("MaxLV"));
        Debug.Log("Ships owned: " + string.Join(",", data.ArrayShipState) + "  Drones: " + string.Join(",", data.ArrayDroneState));
    }
}
