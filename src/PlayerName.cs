/*
 * The names of the six ships.
 */
public enum PlayerName
{
    S1,
    S2,
    S3,
    S4,
    S5,
    S6
}
