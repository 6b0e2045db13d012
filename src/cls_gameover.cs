/*
 * On Awake, rates the marble count from cls_gun_ctrl as zero to three stars and sends that rating
 * to the star display's SetStar.
 */
using UnityEngine;

public class cls_gameover : MonoBehaviour {
	cls_singleton_game _singleton;

	public int _score;
	public int _level;
	public int _best_score;
	public int _star;

	private bool state_gameover;

	public GameObject _go_star;

	// Use this for initialization
	void Awake () {
		cls_gun_ctrl _gun = FindObjectOfType<cls_gun_ctrl>();
		// Thresholds are inclusive, so 20 gives 3 stars, 25 gives 2 and 51 gives 0.
		if(_gun._count_marble_btn <=20)
		{
			_star = 3;
		} else if(_gun._count_marble_btn <= 30){
			_star = 2;
		} else if(_gun._count_marble_btn <= 50){
			_star = 1;
		} else {
			_star = 0;
		}
		_singleton = FindObjectOfType<cls_singleton_game>();
		_go_star.SendMessage("SetStar", _star, SendMessageOptions.DontRequireReceiver);
	}
}
