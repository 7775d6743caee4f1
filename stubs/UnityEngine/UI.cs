// Stand-in for Unity's UI (UnityEngine.UI): a slider and a text, as components holding their value.
namespace UnityEngine.UI
{
	//------------------------------------------------------------
	public class Slider : Component
	{
		public float value;
	}

	//------------------------------------------------------------
	public class Text : Component
	{
		public string text = string.Empty;
	}
}
