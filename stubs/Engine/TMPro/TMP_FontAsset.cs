// Stand-in for TextMesh Pro's font asset: a blank asset.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
