// Stand-in for DOTween's core types (DG.Tweening.Core): the typed tweener and the setter delegate.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);

    // T1 is the tweened value, T2 the end value, TPlugOptions the plugin options: labels only here,
    // the work is done by the closures set on Tween.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore(object target, float duration) : base(target, duration)
        {
        }
    }
}
