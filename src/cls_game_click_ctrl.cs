/*
 * Routes mouse input to the object tagged "gun" by SendMessage. Input comes from the background
 * and from two buttons, which are told apart by tag. Pressing the background enlarges the gun to
 * 1.1 while the singleton's marble flag is set. Releasing anywhere restores the gun's scale.
 */
using UnityEngine;

public class cls_game_click_ctrl : MonoBehaviour {
	
	private GameObject _go_gun;
	
	void Start()
	{
		_go_gun = GameObject.FindWithTag("gun");
	}

	public void OnMouseDown()
	{
		if (gameObject.tag == "bg" && FindObjectOfType<cls_singleton_game>().state_marble_btn_coll)
		{
			_go_gun.transform.localScale = new Vector3(1.1f,1.1f,1.0f);
		}
	}

	private void finish()
	{
		_go_gun.transform.localScale = Vector3.one;
	}

	void OnMouseUp ()
	{
		_go_gun.transform.localScale = Vector3.one;
		
		switch (gameObject.tag)
		{
		case "bg":
			// Action is sent only while the "btn1" object holds at least one child.
			if (GameObject.FindWithTag("btn1").transform.childCount > 0)
			{
				_go_gun.SendMessage("Action");
			}
			break;
		case "btn1":
			_go_gun.SendMessage("Click");
			break;
		case "btn2":
			_go_gun.SendMessage("Swap");
			break;
		}

	}

	public void OnMouseDrag()
	{
		if (gameObject.tag == "bg"){
			_go_gun.SendMessage("Rotation");
		}
	}

	
}
