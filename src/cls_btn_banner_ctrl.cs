/*
 * Handles end-of-level banner buttons by the clicked object's name: return to scene 0, replay with
 * the level's starting score, or save the score and advance to the next level.
 */
using UnityEngine;

public class cls_btn_banner_ctrl : MonoBehaviour {
	
	public void OnMouseUpAsButton() {

		cls_singleton_game _singleton = FindObjectOfType<cls_singleton_game>();
		switch (gameObject.name) {
		case "bt_menu":
			Application.LoadLevel(0);
			break;
		case "bt_reply":
			PlayerPrefs.SetInt("score", _singleton._score_init);
			Application.LoadLevel(Application.loadedLevel);
			break;
		case "bt_next":
			PlayerPrefs.SetInt("score", _singleton._score);
			// max_level is written by cls_nextlevel; once current_level reaches it, the player
			// goes back to scene 0.
			if(PlayerPrefs.GetInt("current_level") < PlayerPrefs.GetInt("max_level")){
				PlayerPrefs.SetInt("current_level", _singleton._level+1);
				Application.LoadLevel(Application.loadedLevel);
			} else {
				Application.LoadLevel(0);
			}
			break;
		default:
			break;
		}
	}
}
