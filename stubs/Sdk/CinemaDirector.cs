// Stands in for the CinemaDirector cutscene add-on: a Cutscene plays for its Duration on the frame
// clock and then raises CutsceneFinished; a CutsceneTrigger starts the cutscene on its object (or
// below it) when the trigger starts, i.e. once it is enabled.
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : System.EventArgs
	{
	}

	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

	public class Cutscene : MonoBehaviour
	{
		// Seconds; the cutscene's prefab sets it.
		public float Duration = 10f;

		public event CutsceneHandler CutsceneFinished;

		bool playing;
		float elapsed;

		public void Play()
		{
			playing = true;
			elapsed = 0f;
		}

		public void Stop()
		{
			if (!playing)
				return;
			playing = false;
			if (CutsceneFinished != null)
				CutsceneFinished(this, new CutsceneEventArgs());
		}

		void Update()
		{
			if (!playing)
				return;
			elapsed += Time.deltaTime;
			if (elapsed >= Duration)
				Stop();
		}
	}

	public class CutsceneTrigger : MonoBehaviour
	{
		void Start()
		{
			Cutscene cutscene = GetComponentInChildren<Cutscene>();
			if (cutscene != null)
				cutscene.Play();
		}
	}
}
