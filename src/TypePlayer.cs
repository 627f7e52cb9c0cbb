/*
 * The six player ships; S6 is the sword ship.
 */
public enum TypePlayer
{
    S1,
    S2,
    S3,
    S4,
    S5,
    S6
}
