// Stands in for the MediaPlayerCtrl video plugin: Play "plays" the clip for one frame of the player
// loop, then calls OnEnd as the real player does when the video finishes; UnLoad stops it.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public Action OnEnd;

	bool playing;

	public void Play()
	{
		playing = true;
	}

	public void UnLoad()
	{
		playing = false;
	}

	void Update()
	{
		if (!playing)
			return;
		playing = false;
		if (OnEnd != null)
			OnEnd();
	}
}
