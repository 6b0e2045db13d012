/*
 * Sets up one level button on the select screen and loads the game scene when it is released. A
 * level is playable when its number is at most the saved max_level_complete.
 */
using UnityEngine;

public class cls_btn_level_ctrl : MonoBehaviour {

	/// <summary>
	/// The enable.
	/// </summary>
	public bool enable = false;

	/// <summary>
	/// The _sprites.
	/// </summary>
	public Sprite[] _sprites;

	/// <summary>
	/// The level.
	/// </summary>
	public int _level;
	
	// Use this for initialization
	void Awake () {
		// Awake runs before Start, so the sibling cls_level_ctrl already has its level number when
		// other scripts start. It requires that component to be on the same object.
		gameObject.GetComponent<cls_level_ctrl> ()._level = _level;
	}

	// Use this for initialization
	void Start () {
		int _max_level_complete = FindObjectOfType<cls_select_level_ctrl> ()._max_level_complete;
		// For example, with _max_level_complete at 3, buttons 1–3 get sprite 0 and a collider.
		// Button 4 gets sprite 1, and its disabled collider means it receives no mouse events.
		if (_level <= _max_level_complete) 
		{
			enable= true;
			GetComponent<SpriteRenderer>().sprite = _sprites[0];
			gameObject.AddComponent<cls_btn_ctrl>();
			GetComponent<PolygonCollider2D>().enabled = true;
		} 
		else 
		{
			enable= false;
			GetComponent<SpriteRenderer>().sprite = _sprites[1];
			GetComponent<PolygonCollider2D>().enabled = false;
		}
	}
	
	private void OnMouseUp()
	{
		// The stored score is reset only when the player picks the same level that was last
		// played.
		if (_level == PlayerPrefs.GetInt("current_level"))
		{
			PlayerPrefs.SetInt("score",0);
		}
		Application.LoadLevel("game_play");
		PlayerPrefs.SetInt("current_level",_level);
	}

}
