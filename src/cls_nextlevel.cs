/*
 * On Awake after a level is cleared, saves progress to PlayerPrefs (level count, highest completed
 * level, best and current score), rates stars by marble count, sends them to SetStar and then
 * calls cls_system_game_ctrl.UpScore.
 */
using UnityEngine;

public class cls_nextlevel : MonoBehaviour {
	cls_singleton_game _singleton;

	bool state_nextlevel;

	public int _star;
	public int _best_score;
	public GameObject _go_star;

	void Awake () {
		_singleton = FindObjectOfType<cls_singleton_game>();
		cls_gun_ctrl _gun = FindObjectOfType<cls_gun_ctrl>();
		PlayerPrefs.SetInt("max_level", _singleton.maps.Length);

		// Only raises the stored value, so replaying an earlier level never lowers it.
		if(PlayerPrefs.GetInt("max_level_complete") < _singleton._level+1){
			PlayerPrefs.SetInt("max_level_complete", _singleton._level+1);
		}

		if(PlayerPrefs.GetInt("best_score") <= _singleton._score){
			PlayerPrefs.SetInt("best_score", _singleton._score);
		}

		PlayerPrefs.SetInt("score", _singleton._score);
		// The minimum here is 1 star: 15 gives 3, 20 gives 2 and 40 gives 1.
		if( _gun._count_marble_btn <=15){
			_star = 3;
		} else if (_gun._count_marble_btn <=25){
			_star = 2;
		} else {
			_star = 1;
		}
		_go_star.SendMessage("SetStar", _star, SendMessageOptions.DontRequireReceiver);

		FindObjectOfType<cls_system_game_ctrl>().UpScore();
	}
}
