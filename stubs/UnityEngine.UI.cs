// A plain stand-in of Unity's UI classes (namespace UnityEngine.UI), with the members the scripts call.
// Nothing is drawn: the host example prints what an Image or a Text holds.
using System;

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Component {
		public string text = "";
	}
}
