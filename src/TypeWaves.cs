/*
 * The kinds of wave in a level.
 */
public enum TypeWaves
{
    Enemy,
    Trap,
    Bonus,
    SpawnE
}
