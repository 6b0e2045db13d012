/*
 * Displays score digits for the object it sits on: "Best_Score" first stores the current score as
 * best if higher, "Score" shows the current score, and a "Score" under "bg_top" is redrawn every
 * frame.
 */
using UnityEngine;

public class cls_score_ctrl : MonoBehaviour {

    public GameObject[] _scores;
    public Sprite[] _numbers;
    cls_singleton_game _singleton;

    char[] _ch_scores;
    private int _best_score;

    public void Start()
    {
        _singleton = FindObjectOfType<cls_singleton_game>();

        switch (gameObject.name)
        {
            case "Best_Score":
                // The comparison is strictly greater, so a tie leaves the stored value unchanged.
                if (_singleton._score > PlayerPrefs.GetInt("best_score"))
                {
                    PlayerPrefs.SetInt("best_score", _singleton._score);
                }
                _best_score = PlayerPrefs.GetInt("best_score");
                ShowText.SetScore(_best_score, _scores, _numbers);
                break;

            case "Score":
                ShowText.SetScore(_singleton._score, _scores, _numbers);
                break;

            default:
                break;
        }
    }
	
	void Update () {
		// Other Score objects show the value only once, at Start.
		if(transform.parent.name == "bg_top" && gameObject.name == "Score"){
			ShowText.SetScore(_singleton._score, _scores, _numbers);
		}
	}

    
}
