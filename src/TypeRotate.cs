/*
 * How an enemy turns on its path: not at all, or looking along it and straightening up at the end of the path or at its end position.
 */
public enum TypeRotate
{
    Normal,
    RotateEndPath,
    RotateEndPos
}
