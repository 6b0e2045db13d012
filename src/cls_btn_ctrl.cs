/*
 * Animates a tapped button with an iTween punch, then acts on it after the punch finishes. The
 * action depends first on the loaded scene's name and then on the button object's name. On the
 * menu, the about panel is shown or hidden by scaling "bg_about" to one or zero. While the sound
 * manager's _state_about flag is set, the score and start buttons do nothing.
 */
using UnityEngine;
using System.Collections;

public class cls_btn_ctrl : MonoBehaviour 
{
	
	float _time;

	public void OnMouseUpAsButton()
	{
		_time = 1.0f;
		iTween.PunchScale(this.gameObject , new Vector3 (0.5f, 0.5f),_time);
		// The coroutine waits the same _time as the punch, so the scene changes only after the
		// animation has played.
		StartCoroutine(Click(_time));

	}
	
	private IEnumerator Click(float time)
	{
		yield return new WaitForSeconds(time);
		switch (Application.loadedLevelName) 
		{
		case "menu":
			SceneMain();
			break;
		case "select_level":
			SceneSelectLevel();
			break;
		}
	}

	private void SceneMain()
	{
		cls_sound_manager_ctrl _sound_manager = FindObjectOfType<cls_sound_manager_ctrl> ();
		GameObject _go = GameObject.Find ("bg_about");

		switch (this.gameObject.name) 
		{
		case "btn_about":
			_sound_manager._state_about = true;
			_go.transform.localScale = Vector3.one;
			break;
		case "btn_score":
			if(!_sound_manager._state_about)
			{
				Application.LoadLevel ("highscore");
			}
			break;
		case "btn_start":
			if (!_sound_manager._state_about)
			{
				if (!PlayerPrefs.HasKey("max_level_complete"))
				{
					// On the first start, progress is seeded at 1, so level 1 counts as completed
					// on the select screen.
					PlayerPrefs.SetInt("max_level_complete",1);
				}
				Application.LoadLevel ("select_level");
			}
			break;
		case "btn_ok":
			_sound_manager._state_about = false;
			_go.transform.localScale = Vector3.zero;
			break;
		}
	}

	private void SceneSelectLevel()
	{
		switch (gameObject.name) 
		{
		case "bt_back":
			// Index 0 is the first scene in the build list.
			Application.LoadLevel (0);
			break;
		}
	}

	private void OnClick()
	{
		switch (gameObject.name) 
		{
		case "btn_back":
			Application.LoadLevel (0);
			break;
		}
	}
}
