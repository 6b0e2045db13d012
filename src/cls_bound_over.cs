/*
 * Destroys any object tagged "marble" that collides with this boundary and sets the game
 * singleton's state_marble_btn_coll flag.
 */
using UnityEngine;

public class cls_bound_over : MonoBehaviour {

	public void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "marble")
		{
			Destroy(other.gameObject);
			FindObjectOfType<cls_singleton_game>().state_marble_btn_coll = true;
		}
	}
}
