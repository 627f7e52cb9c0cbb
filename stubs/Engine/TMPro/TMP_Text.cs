// Stand-in for TextMesh Pro's TMP_Text: keeps its text, font and font size.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public float fontSize = 36f;
    }
}
