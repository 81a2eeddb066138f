// Stand-in for TextMeshPro's UI label, so the game's scripts run here: it holds the text; nothing
// is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
