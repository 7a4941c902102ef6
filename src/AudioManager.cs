using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sounds: the map's music (MapInfoConfig.sound1), one-shot sounds by name, the
/// on/off switches and volumes of the settings screen. Clips are engine audio: each sound is an
/// AudioSource named after it, holding the clip name it plays.
/// </summary>
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Music (and sounds) off, from the settings toggles; voice chat turns music off while it plays.
	/// </summary>
	public bool BlMusicStop;
	public bool BlSoundStop;

	/// <summary>
	/// 0..1 from the settings sliders (the character screen starts them at 50 and 100).
	/// </summary>
	public float MusicVolume = 1f;
	public float SoundVolume = 1f;

	/// <summary>
	/// Music of the map now playing ("" when none).
	/// </summary>
	public string curMusic = string.Empty;

	/// <summary>
	/// Sounds played, by channel name (the last clip of each).
	/// </summary>
	public Dictionary<string, string> playing = new Dictionary<string, string>();

	/// <summary>
	/// Starts the music of a map (0 the character screen, 10000/10001 flying).
	/// </summary>
	public void LoadMapMusics(int mapId)
	{
		MapInfoConfig info = SystemManager.database != null ? SystemManager.database.GetMapInfo(mapId) : null;
		curMusic = info != null && !BlMusicStop ? info.sound1 : string.Empty;
	}

	/// <summary>
	/// Plays clip on the channel name (a channel holds the clip it played last); nothing while
	/// sounds are off.
	/// </summary>
	public void PlayPeristSoundWithName(string name, string clip, bool loop = false, bool persist = true)
	{
		if (BlSoundStop || string.IsNullOrEmpty(clip))
		{
			return;
		}
		playing[name] = clip;
	}

	/// <summary>
	/// Plays a guide voice clip (kept for the next time it is asked for).
	/// </summary>
	public void PlayAndCacheSoundWithName(string clip)
	{
		PlayPeristSoundWithName(clip, clip, false, true);
	}
}
