/*
 * Shows one of three level pages at a time, named "page1" to "page3". Change_level is reached by
 * SendMessage from the arrow buttons. Through change, it shrinks the current page over 0.5 s and
 * then grows the next one. Update hides the arrow that would lead off either end.
 */
using UnityEngine;
using System.Collections;

public class cls_select_level_ctrl : MonoBehaviour
{
		private const int max_group = 3;
		public int _max_level_complete ;
		private int _max_level;
		public int _current_group = 1;
		public GameObject btn_next,btn_pre;

		void Awake ()
		{
				_max_level_complete = PlayerPrefs.GetInt ("max_level_complete");

				// A group outside 1..max_group falls back to the first page.
				if (_current_group <= 0 || _current_group > max_group) {
						_current_group = 1;
				}

				for (int i = 1; i <= max_group; i++) {
						// Every page starts at zero scale, so only the page that is scaled in next
						// becomes visible.
						GameObject.Find ("page" + i).transform.localScale = Vector3.zero;
				}

		
				iTween.ScaleTo (GameObject.Find ("page" + _current_group), Vector3.one, 0.5f);

				if (!PlayerPrefs.HasKey ("max_level")) {
						PlayerPrefs.SetInt ("max_level", 1);
				}
		}

		private void Change_level (int value)
		{
				StartCoroutine (change (value));
		}

		private IEnumerator change (int value)
		{
				// A move happens only if the target stays within 1..max_group. For example, +1 on
				// page 3 does nothing.
				if (_current_group + value > 0 && _current_group + value <= max_group) {
						iTween.ScaleTo (GameObject.Find ("page" + _current_group), Vector3.zero, 0.5f);
						// The group is updated before the wait, so a click during that 0.5 s is
						// checked against the new page.
						_current_group = _current_group + value;
						yield return new WaitForSeconds (0.5f);
						iTween.ScaleTo (GameObject.Find ("page" + _current_group), Vector3.one, 0.5f);
				}
		}

		void Update ()
		{
				switch (_current_group) {
				case 1:
						btn_pre.transform.localScale = Vector3.zero;
						break;
				// A case label must be a constant, which is why max_group is const.
				case max_group:
						btn_next.transform.localScale = Vector3.zero;
						break;
				default:
						// The x of -1 mirrors the previous arrow horizontally. Pages between the
						// first and last show both arrows.
						btn_pre.transform.localScale = new Vector3 (-1, 1, 1);
						btn_next.transform.localScale = Vector3.one;
						break;
				}

		}
}
