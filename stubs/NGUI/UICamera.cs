// Stands in for NGUI's UICamera: the UI's touch processor. The player's touches come as typed
// commands through the Unity stand-in's player loop, joined here when the assembly loads:
// `click` sends the object what a tap sends it (OnPress true/false, then OnClick, reaching
// UIEventListener, UIButton, UIToggle and the object's own OnClick), `dclick` two taps, the second
// followed by OnDoubleClick, `type` sets a UIInput's
// value and submits it (picks a UIPopupList item, drags a slider to a 0..1 value), `screen`
// shows each widget's state.
using System.Globalization;
using System.Text;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
	}

	public static UICamera current;
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static RaycastHit lastHit;

	void Update()
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) currentCamera = cam;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void JoinPlayerLoop()
	{
		PlayerLoop.OnClick = Tap;
		PlayerLoop.OnDoubleClick = DoubleTap;
		PlayerLoop.OnType = Type;
		PlayerLoop.Describe = Describe;
	}

	// A tap on the object; an object whose collider is off is not hit.
	public static void Tap(GameObject go)
	{
		Tap(go, false);
	}

	// Two taps in quick succession: the second one is also a double click.
	public static void DoubleTap(GameObject go)
	{
		Tap(go, false);
		Tap(go, true);
	}

	static void Tap(GameObject go, bool second)
	{
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;
		current = Object.FindObjectOfType<UICamera>();
		if (current != null && current.GetComponent<Camera>() != null) currentCamera = current.GetComponent<Camera>();
		currentTouchID = -1;
		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		// The tap lands on the middle of the object.
		RaycastHit hit = new RaycastHit();
		hit.point = go.transform.position;
		hit.collider = col;
		lastHit = hit;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go.activeInHierarchy) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		if (second && go.activeInHierarchy) go.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		current = null;
		currentTouch = null;
		currentTouchID = -100;
	}

	public static void Type(GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		if (input != null)
		{
			input.value = text;
			input.Submit();
			return;
		}
		UIPopupList popup = go.GetComponent<UIPopupList>();
		if (popup != null) { popup.value = text; return; }
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		float v;
		if (bar != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) bar.value = v;
	}

	public static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled) sb.Append("  text=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) sb.Append("  sprite=").Append(sprite.spriteName).Append(sprite.isGray ? " (gray)" : "");
		UITexture tex = go.GetComponent<UITexture>();
		if (tex != null && tex.enabled && tex.mainTexture != null) sb.Append("  texture=").Append(tex.mainTexture.name);
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle != null) sb.Append("  toggle=").Append(toggle.value ? "on" : "off");
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) sb.Append("  input=\"").Append(input.value).Append('"');
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null) sb.Append("  value=").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture));
		UIPopupList popup = go.GetComponent<UIPopupList>();
		if (popup != null) sb.Append("  value=").Append(popup.value);
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) sb.Append("  (disabled)");
		return sb.Length == 0 ? null : sb.ToString(2, sb.Length - 2);
	}
}
