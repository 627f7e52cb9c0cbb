// Stand-in for DOTween's plugin options (DG.Tweening.Plugins.Options): type labels of the typed tweeners.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
    }

    public struct ColorOptions
    {
    }

    public struct FloatOptions
    {
    }

    public struct PathOptions
    {
    }
}
