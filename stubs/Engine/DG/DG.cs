// Stand-in for DOTween's root namespace DG: src imports it (`using DG;`) without naming a type from it.
namespace DG
{
    public static class Placeholder
    {
    }
}
