/*
 * The menu page the player came from, so CoinPackage and the Shop know where to go back to.
 */
public enum StateUI
{
    Home,
    ArcadeMap,
    SelectShip,
    Shop,
    Jackpot,
    Quest
}
