/*
 * Dispatches pause-menu button clicks by object name, switching _State_Game between Pause and
 * Start, reloading the scene or returning to scene 0.
 */
using UnityEngine;

public class cls_pause_ctrl : MonoBehaviour {
	cls_singleton_game _singleton;

	public GameObject _mnu_menu;

	bool state_click;

	void Start(){
		_singleton = FindObjectOfType<cls_singleton_game>();
	}

	public void OnMouseUp(){
		switch (gameObject.name) {
		case "bt_pause":
			btn_pause ();
			break;
		case "bt_resume":
			btn_resume ();
			break;
		case "bt_reply":
			btn_reply ();
			break;
		case "bt_menu":
			btn_menu ();
			break;
		default:
			break;
		}

	}

	void btn_pause(){
		// Pausing is ignored while the game is in InitMiss.
		if (_singleton._State_Game == State_Game.InitMiss)
			return;
		// The clone is renamed so that btn_resume can find and destroy it by name.
		Instantiate (_mnu_menu).name = "mnu_pause";
		_singleton._State_Game = State_Game.Pause;
	}

	void btn_menu(){
		// Time.timeScale persists across scene loads, so it is reset to normal before leaving.
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	void btn_reply(){
		Application.LoadLevel(Application.loadedLevel);
	}

	void btn_resume(){
		_singleton._State_Game = State_Game.Start;

		if(GameObject.Find("mnu_pause")){
            Destroy(GameObject.Find("mnu_pause"));
        }
	}
}
