// Stand-in for the Unity engine: UnityEngine.UI widgets, plain data components.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; }
	}

	public class Button : MonoBehaviour { }

	public class Toggle : MonoBehaviour
	{
		public bool isOn { get; set; }
	}
}
