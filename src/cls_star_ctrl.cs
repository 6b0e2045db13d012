/*
 * Receives a star count through SendMessage and sets the first that many star renderers to
 * _sprites[1] and the rest to _sprites[0].
 */
using UnityEngine;

public class cls_star_ctrl : MonoBehaviour {
	public GameObject[] _go_star;
	public Sprite[] _sprites;
	void SetStar(int _star){
		for (int i = 0; i < _go_star.Length; i++) {
			// With three star objects and _star 2, objects 0 and 1 get _sprites[1] and object 2
			// gets _sprites[0].
			if(i < _star){
				_go_star[i].GetComponent<SpriteRenderer>().sprite = _sprites[1];
			}else{
				_go_star[i].GetComponent<SpriteRenderer>().sprite = _sprites[0];
			}
		}
	}
}
