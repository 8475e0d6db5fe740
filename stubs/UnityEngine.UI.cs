// Stand-in for Unity's UI package (UnityEngine.UI): the widgets keep what is set on them; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue = 1f;
		/// <summary>What the scene wires to a user's move of the slider (the host's "set").</summary>
		public Action onValueChanged;
	}

	public struct SpriteState
	{
		public Sprite disabledSprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
	}
}
