/*
 * An enemy that can explode.
 */
public interface IExplositive
{
    void Explositive();
}
