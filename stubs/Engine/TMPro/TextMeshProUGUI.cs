// Stand-in for TextMesh Pro's UI text component.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
