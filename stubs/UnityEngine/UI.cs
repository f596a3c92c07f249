// Stand-in for the Unity engine's uGUI (UnityEngine.UI Graphic, Image, Text, Button): plain holders, lets the game's code run; no renderer, no editor.
using UnityEngine;

namespace UnityEngine.UI
{
	// Adding a Graphic gives its object a RectTransform.
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Button : MonoBehaviour { }
}
