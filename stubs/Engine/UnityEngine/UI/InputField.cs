// Stand-in for UnityEngine.UI.InputField: the typed text, set by a test or the start.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
