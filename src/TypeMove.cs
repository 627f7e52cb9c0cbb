/*
 * How the enemies of a wave come in: each maps to an EnemyController move.
 */
public enum TypeMove
{
    All,
    RowPath,
    CollPath,
    CollNormal,
    RowNormal,
    MoveShape1,
    MoveShape2,
    MoveShape3,
    MoveShape4,
    MoveShape5,
    MoveShape6,
    MoveShape7,
    MoveShape8,
    MoveShape9
}
