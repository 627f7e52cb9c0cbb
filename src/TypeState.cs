/*
 * The state of a ship or drone, saved as an int in PlayerPrefs: locked, buyable with coins, owned.
 */
public enum TypeState
{
    None = 0,
    Locked = 1,
    BuyCoin = 2,
    UnLocked = 3
}
