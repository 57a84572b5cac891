// Stand-in for TextMesh Pro (TMPro): only the text that the game's scripts set; nothing is drawn.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text; }
}
