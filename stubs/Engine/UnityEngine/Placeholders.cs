// Stand-in for namespaces src only imports (UnityEngine.SceneManagement, UnityEngine.Experimental.U2D): one empty type each.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Experimental.U2D
{
    public static class PixelPerfectRendering
    {
    }
}
