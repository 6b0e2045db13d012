using UnityEngine;

public enum Sound
{
	click,
	swap
}

public class cls_sound_manager_ctrl : MonoBehaviour {
	/// <summary>
	/// One clip per Sound, in its order.
	/// </summary>
	public AudioClip[] _clips;

	/// <summary>
	/// The about panel is open.
	/// </summary>
	public bool _state_about;

	/// <summary>
	/// Plays only while the sound switch has saved "sound" as 1.
	/// </summary>
	public void Play_Sound(Sound _sound)
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(_clips[(int)_sound]);
		}
	}
}
