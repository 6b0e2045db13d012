/*
 * Holds two scene objects, the loading label and the reload button, that Host.HighScore assigns.
 */
using UnityEngine;

public class cls_bg_box_ctrl : MonoBehaviour {
	public GameObject _go_loading, _go_btn_reload;
}
