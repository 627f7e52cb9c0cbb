/*
 * Where the enemies of a formation start: where they are, above the screen, or at the left or right side.
 */
public enum EntryStyle
{
    None,
    Top,
    Left,
    Right
}
