// Stand-in for Unity's UI module (UnityEngine.UI): only the members that the game's scripts call; nothing is drawn.
namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour { public Texture texture; }

	public class CanvasScaler : MonoBehaviour { public Vector2 referenceResolution; }
}
