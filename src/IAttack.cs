/*
 * An enemy with an attack of its own.
 */
public interface IAttack
{
    void AttackFunction();
}
