/*
 * Runs a marble launcher that aims at the pointer and fires marbles from the second of two button
 * slots (tags btn1 and btn2), each showing a preview child named "item". Init scales the launcher
 * in and, after two seconds, fills both slots with random prefabs. Action works only while the
 * shared game object's _start_time is set. It aims, then Move fires a copy of item2, then Swap
 * moves item1 into btn2 and draws a new item1. That order matters, because Swap replaces item2
 * only after it has been fired. state_move gates both steps and is cleared after each shot; Click
 * exchanges the two previews.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Records where a marble came from; Move and InitItem mark every launcher marble as button.
/// </summary>
public enum marble_init
{
	normal,//mac dinh

	button//xuahtien tren cac nut button
}

public class cls_gun_ctrl : MonoBehaviour
{
	/// <summary>
	/// Marble prefabs; a prefab's index in this list is cast to the marble enum, so the list order
	/// must follow that enum.
	/// </summary>
	public List<GameObject> _go_marbles; //cac con bi tren anh
	
	private GameObject btn1,btn2;// cac nut button mau
	private GameObject item,item1,item2;
	
	public float targetAngle; 
	
	public GameObject[] effects; 

	Vector3 moveToward;
	
	public bool state_move;
	private cls_singleton_game _singleton;
	public int _count_marble_btn;
	private cls_sound_manager_ctrl _sound_manager;

	[HideInInspector]
	public int _index;

	public void Awake()
	{
		// Starts hidden at scale zero; Init grows it to full size over 1.8 seconds.
		transform.localScale = Vector3.zero;
		_sound_manager = FindObjectOfType<cls_sound_manager_ctrl>();
		_singleton = FindObjectOfType<cls_singleton_game>();

	}

	void Init()
	{
		iTween.ScaleTo (gameObject, iTween.Hash("scale",Vector3.one,"time",1.8f,"easetype",iTween.EaseType.linear));
		StartCoroutine (init_btn ());
	}

	IEnumerator init_btn()
	{
		
		// Waits past the 1.8-second scale-in before looking up the button slots by tag.
		yield return new WaitForSeconds (2f);
		btn1 = GameObject.FindWithTag ("btn1");
		btn2 = GameObject.FindWithTag ("btn2");
		item1 = _go_marbles [Random.Range (0, _go_marbles.Count)];
		item2 = _go_marbles [Random.Range (0, _go_marbles.Count)];	
		InitItem (btn1, item1);
		InitItem (btn2, item2);
	}
	void Action ()
	{
		if (_singleton._start_time) {
				transform.localScale = Vector3.one;
				Rotation ();
				Move ();
				Swap ();
		}
	}
	
	void Click ()
	{
		transform.localScale = Vector3.one;
		
		Destroy (btn1.transform.FindChild ("item").gameObject);
		Destroy (btn2.transform.FindChild ("item").gameObject);
		
		item = item1;
		item1 = item2;
		item2 = item;
		
		InitItem (btn1, item1);
		InitItem (btn2, item2);
	}

	void Rotation ()
	{
		Vector3	pre_pos = transform.localPosition;
		moveToward = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		moveToward.z = 0;
		Vector3 toward = moveToward - pre_pos;
		toward.z=0;
		Vector3 pos_gun = FindObjectOfType<cls_singleton_game>()._pos_gun;
		pos_gun.z = 0;
		toward.Normalize();
		// Atan2 measures from the +x axis, and subtracting 90 makes 0 degrees point up: a pointer
		// straight above gives atan2(1, 0) = 90, so the angle is 0.
		targetAngle = Mathf.Atan2 (toward.y, toward.x) * Mathf.Rad2Deg - 90;
		if(_singleton.state_marble_btn_coll)
		{
			state_move = true;
		}

		// A pointer within _distan_btn2 of _pos_gun cancels aiming and firing for this frame, even
		// when the singleton requested a shot.
		if (Vector3.Distance(moveToward,pos_gun) <= FindObjectOfType<cls_singleton_game>()._distan_btn2) {
			state_move = false;
		}
		if(state_move == true)
		{
			transform.rotation = Quaternion.Euler (0f, 0f, targetAngle);	

		}
		
	}
	void Swap()
	{
		if (!state_move) {
			return;
				}

		Destroy (btn1.transform.FindChild ("item").gameObject);
		Destroy (btn2.transform.FindChild ("item").gameObject);

		// The fired slot receives the old item1, and the new item1 is an allowed marble type from
		// the singleton, cast to an int and used as an index into _go_marbles.
		item2 = item1;
		InitItem (btn2, item2);

		_index =(int)_singleton._type_marbles [Random.Range (0, _singleton._type_marbles.Count)];
		item1 = _go_marbles[_index];
		InitItem (btn1, item1);
		state_move = false;
	}
	
	void Move()
	{
		if (!state_move) {
			return;
						}
		_count_marble_btn++;
		_sound_manager.Play_Sound (Sound.click); 
		// The marble starts at the btn2 slot with physics enabled, and the "move" message passes
		// it the pointer target; DontRequireReceiver means no error is raised if the marble has no
		// such handler.
		Vector3 pos_lanch =	GameObject.FindWithTag("btn2").transform.position;
		
		GameObject _go_marble = Instantiate (item2, pos_lanch, Quaternion.identity) as GameObject;

		moveToward.z = 0;
		if(_go_marble.GetComponent<Rigidbody2D>())
		{
			_go_marble.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		_go_marble.tag = "marble";
		_go_marble.GetComponent<cls_marble_ctrl>()._marble_type = marble_init.button;
		int _index = _go_marbles.IndexOf(item2);
		_go_marble.GetComponent<cls_marble_ctrl>()._marble =(marble)_index;
		
		_go_marble.layer = 0;
		_go_marble.SendMessage ("move", moveToward, SendMessageOptions.DontRequireReceiver);
		
		// Clearing the request means one collision flag produces exactly one shot.
		_singleton.state_marble_btn_coll = false;
	}
	
	void InitItem(GameObject parent, GameObject prefab)
	{
		// The child is named "item" so that Click and Swap can find and destroy it; sortingOrder 1
		// draws it above sprites that use the default order.
		GameObject TempObj = NGUITools.AddChild (parent, prefab);
		TempObj.name="item";
		#region
		TempObj.GetComponent<cls_marble_ctrl>()._marble_type = marble_init.button;
		int _index = _go_marbles.IndexOf(prefab);
		TempObj.GetComponent<cls_marble_ctrl>()._marble =(marble)_index;
		foreach (SpriteRenderer sp in TempObj.GetComponentsInChildren<SpriteRenderer>()) {
			sp.sortingOrder = 1;
		}
		
		#endregion
	}
}
