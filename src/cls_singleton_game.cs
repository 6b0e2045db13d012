using UnityEngine;
using System.Collections.Generic;

public enum State_Game
{
	Start,
	Pause,
	InitMiss
}

public class cls_singleton_game : MonoBehaviour {
	/// <summary>
	/// One map per level.
	/// </summary>
	public GameObject[] maps;
	public List<marble> _type_marbles;
	public Vector3 _pos_gun;
	public float _distan_btn2;

	public int _level;
	public int _score;
	public int _score_init;

	// No marble is in flight yet, so the first shot may go.
	public bool state_marble_btn_coll = true;
	// Set once the launcher has filled its buttons.
	public bool _start_time;

	State_Game _state_game;

	/// <summary>
	/// Game time stands still while the game is paused and runs otherwise.
	/// </summary>
	public State_Game _State_Game
	{
		get { return _state_game;}
		set
		{
			_state_game = value;
			Time.timeScale = _state_game == State_Game.Pause ? 0f : 1f;
		}
	}

	void Awake () {
		_level = PlayerPrefs.GetInt("current_level");
		_score = PlayerPrefs.GetInt("score");
		// A retry restores the score the level began with.
		_score_init = _score;
		_State_Game = State_Game.Start;
	}
}
