/*
 * Returns the path item count for a map: 80 for maps 1 to 4, and 60 for map 5, map 6 and any other
 * id, including zero or negative ones.
 */
using UnityEngine;

public class cls_map : MonoBehaviour
{

	public static int total_item_in_path(int id_map)
	{
		int _total = 0;
		switch (id_map) {
		case 1:
			_total = 80;
			break;
		case 2:
			_total = 80;
			break;
		case 3:
			_total = 80;
			break;
		case 4:
			_total = 80;
			break;
		case 5:
			_total = 60;
			break;
		case 6: 
			_total = 60;
			break;
		default:
			_total = 60;
			break;
		}
		
		return _total;
	}
}
