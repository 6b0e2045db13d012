/*
 * Sends +1 or -1 to cls_select_level_ctrl's Change_level when "bt_next" or "btn_pre" is released.
 * The bounds check happens there.
 */
using UnityEngine;

public class cls_btn_select_level : MonoBehaviour
{
		void OnMouseUp()
		{
				switch (gameObject.name)
								{
						case "bt_next":
								FindObjectOfType<cls_select_level_ctrl>().SendMessage("Change_level", 1, SendMessageOptions.DontRequireReceiver);
								break;
						case "btn_pre":
								FindObjectOfType<cls_select_level_ctrl>().SendMessage("Change_level", -1, SendMessageOptions.DontRequireReceiver);
								break;
						default:
								break;
						}
		}
}
