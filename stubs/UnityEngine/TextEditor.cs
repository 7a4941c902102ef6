// Stands in for Unity's TextEditor and GUIContent as the game uses them: text put on the system
// clipboard (Copy). There is no clipboard here; the text stays on the editor.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		public void OnFocus() { }
		public void Copy() { }
	}
}
