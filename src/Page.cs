/*
 * The UI pages, in the order of UIManager.ListUI (ActiveUI shows ListUI[(int)page]).
 */
public enum Page
{
    Victory,
    GameOver,
    Revive,
    GamePlay,
    Home,
    Setting,
    Pause,
    Shop,
    Map,
    CoinPackage,
    SelectShip,
    Quest,
    DailyJackpot
}
