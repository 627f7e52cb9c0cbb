/*
 * What the enemies of a wave do once they are in their formation.
 */
public enum TypeMoveInMatrix
{
    None,
    ChangePositionEnemy,
    EnemyMoveNoLoopPath,
    EnemyMoveLoopPath,
    CollMoveNoLoopPath,
    RowMoveNoLoopPath,
    RowMoveLoopPath,
    RowMoveForward,
    CollMoveLoopPath
}
