// Stands in for the Unity engine's UI Text: only the member that the scripts and the start call.
namespace UnityEngine.UI
{
    public class Text
    {
        public string text = "";
    }
}
