/*
 * Something that bullets, lasers and swords can damage.
 */
public interface IHealth
{
    void TakeDamage(int damage);
}
