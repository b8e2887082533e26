// Stand-in of the Unity engine's UI (not the engine itself): the widgets keep their state; the
// start prints them.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Button : Behaviour { }

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}
}
