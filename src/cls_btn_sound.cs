using UnityEngine;
using System.Collections;

public class cls_btn_sound : MonoBehaviour {
	/// <summary>
	/// The state_sounds.
	/// </summary>
	public Sprite[] state_sounds;

	/// <summary>
	/// The enable_sound.
	/// </summary>
	public bool enable_sound;

	/// <summary>
	/// Wait_show this instance.
	/// </summary>
	/// <returns>The s how.</returns>
	private IEnumerator wait_show()
	{
		yield return new WaitForSeconds(2.0f);
		transform.localScale = Vector3.one;
	}

	public void Awake()
	{
		transform.localScale = Vector3.zero;

		// With no saved value, sound defaults to on (1).
		if (!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);
		}

		// This is stored inverted because Start calls SetValue, which flips it back. For example,
		// a stored 1 gives false, then true after Start.
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			enable_sound = false;
		}else
		{
			enable_sound = true;
		}
	}

	void Start () {
		StartCoroutine(wait_show());
		SetValue ();
	}

	/// <summary>
	/// Raises the mouse up event.
	/// </summary>
	public void OnMouseUp()
	{
		SetValue ();
	}

	/// <summary>
	/// Sets the value.
	/// </summary>
	private void SetValue()
	{
		if (enable_sound)
		{
			GetComponent<SpriteRenderer>().sprite = state_sounds[0];
			enable_sound = false;
		}else
		{
			GetComponent<SpriteRenderer>().sprite = state_sounds[1];
			enable_sound = true;
		}
		
		// bool.GetHashCode returns 1 for true and 0 for false, so this saves the same 1/0 format.
		PlayerPrefs.SetInt("sound", enable_sound.GetHashCode());
	}
}
