/*
 * Shows an integer as a row of digit sprites: each decimal digit, left to right, picks the sprite
 * at that index in the digit array, and unused slots are cleared.
 */
using UnityEngine;

public class ShowText : MonoBehaviour
{
	public static void SetScore(int _value,GameObject[] _go_numbers,Sprite[] _numbers)
	{
		char[] chars = _value.ToString ().ToCharArray ();
		// When the number has more digits than slots, only its leading digits are kept: 12345 on
		// three slots shows 123.
		if(chars.Length > _go_numbers.Length) chars = _value.ToString().Substring(0,_go_numbers.Length).ToCharArray();
		
		for (int i = 0; i < chars.Length; i++) {
			int _sprite_number =  int.Parse (chars [i].ToString ());
			_go_numbers [i].GetComponent<SpriteRenderer> ().sprite = _numbers [_sprite_number];		
		}
		for (int i = chars.Length; i < _go_numbers.Length; i++) {
			_go_numbers [i].GetComponent<SpriteRenderer> ().sprite = null;
 		}
	}
}
