/*
 * Where a meteor shower falls from: the left, the right or straight down.
 */
public enum TypeMeteors
{
    Left,
    Right,
    Center
}
