/*
 * The power-up an item is, or that an enemy drops.
 */
public enum TypeItem
{
    None,
    Power,
    Super,
    Shield,
    Drone
}
