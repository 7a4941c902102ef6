using UnityEngine;

/// <summary>The direction marker under the player while he runs: shown on the move, hidden at
/// rest, removed with the map.</summary>
public class DirParticleShow : MonoBehaviour
{
	private static DirParticleShow _instance;

	public static DirParticleShow Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("DirParticleShow");
				_instance = go.AddComponent<DirParticleShow>();
			}
			return _instance;
		}
	}

	public bool shown;
	public Vector3 offset;

	public void Show(Vector3 offset)
	{
		this.offset = offset;
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}

	public void DestroyDir()
	{
		shown = false;
		Destroy(gameObject);
		_instance = null;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
