// Stand-in for Unity's UI (not the engine itself), with only the members the game's scripts call.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.black;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class InputField : Behaviour
	{
		private string value = string.Empty;
		public Text textComponent;

		// What the field holds, shown in its Text
		public string text
		{
			get { return value; }
			set
			{
				this.value = value;
				if (textComponent != null)
					textComponent.text = value;
			}
		}
	}
}
