/*
 * The jackpot rewards, as posted with OnReward: S1-S3 coins, S4-S5 drones 2 and 3, S6-S7 ships 4 and 5.
 */
public enum SlotID
{
    S1,
    S2,
    S3,
    S4,
    S5,
    S6,
    S7
}
