/*
 * Shows a level number through ShowText.SetScore, taking it from the singleton in the game_play
 * scene or from the attached cls_btn_level_ctrl elsewhere.
 */
using UnityEngine;

public class cls_level_ctrl : MonoBehaviour {
	public GameObject[] _levels;
	public Sprite[] _numbers;
	cls_singleton_game _singleton;

	public int _level;
	char[] _ch_level;

	public void Awake(){
		_singleton = FindObjectOfType<cls_singleton_game>();
		if(Application.loadedLevelName == "game_play"){
			_level = PlayerPrefs.GetInt("current_level");
			ShowText.SetScore (_singleton._level, _levels, _numbers);
		}else{
			_level = GetComponent<cls_btn_level_ctrl>()._level;
			ShowText.SetScore (_level, _levels, _numbers);

			// Levels beyond max_level_complete have their digits scaled to zero; for example,
			// level 5 with 3 completed is hidden.
			if(_level > PlayerPrefs.GetInt("max_level_complete")){
				foreach (GameObject go in _levels) {
					go.transform.localScale = Vector3.zero;
				}
			}
		}
	}

}
