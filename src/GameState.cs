/*
 * Where a level is: not started, playing, paused, won or lost.
 */
public enum GameState
{
    None,
    Playing,
    Pause,
    Win,
    GameOver
}
