using UnityEngine;

/// <summary>
/// One line of the guild log: text and time.
/// </summary>
public class clanLog : MonoBehaviour {


	public UILabel value;
	public UILabel time;

	public void setvalue(string str) {
		if (value != null) {
			value.text = str;
		}
	}

	public void settime(string str) {
		if (time != null) {
			time.text = str;
		}
	}

	public void _Destoryself() {
		// This removes the log row's GameObject from the scene.
		Destroy (gameObject);
	}
}
