// Engine stand-in: the UI components the scripts use, as plain data.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int resizeTextMaxSize;
		public bool resizeTextForBestFit;
		public HorizontalWrapMode horizontalOverflow;
	}

	public class RectTransform
	{
		public Vector2 sizeDelta;
	}

	public class Image : Behaviour
	{
		public Sprite overrideSprite;
		public Color color = Color.white;
		public RectTransform rectTransform = new RectTransform ();
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float v;
		public float maxValue = 1;

		public float value {
			get { return v; }
			// The lower bound is always 0 here, whereas Unity clamps to a settable minValue.
			set { v = System.Math.Clamp (value, 0, maxValue); }
		}
	}
}
