/*
 * The coin an item is, or that an enemy drops (Coin1 +2, Coin2 +5, Coin5 +10 coins).
 */
public enum TypeCoin
{
    None,
    Coin1,
    Coin2,
    Coin5
}
