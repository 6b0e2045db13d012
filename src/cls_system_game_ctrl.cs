using UnityEngine;
using System.Collections;

public class cls_system_game_ctrl : MonoBehaviour {

	void Start () {
		GameObject.FindWithTag("gun").SendMessage("Init");
		StartCoroutine(wait_start());
	}

	// The launcher fills its buttons 2 s after Init; shots are allowed from then on.
	private IEnumerator wait_start()
	{
		yield return new WaitForSeconds(2f);
		FindObjectOfType<cls_singleton_game>()._start_time = true;
	}

	/// <summary>
	/// Sends the level's score to the leaderboard.
	/// </summary>
	public void UpScore()
	{
		StartCoroutine(up_score());
	}

	private IEnumerator up_score()
	{
		int _score = FindObjectOfType<cls_singleton_game>()._score;
		WWW _www = new WWW(cls_public.urlUpScore + "game_id=" + WWW.EscapeURL(cls_public.score_id)
			+ "&name=" + WWW.EscapeURL(cls_public.getName()) + "&email=" + WWW.EscapeURL(cls_public.getEmail())
			+ "&score=" + WWW.EscapeURL(_score.ToString()));
		yield return _www;
	}
}
