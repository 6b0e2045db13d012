using UnityEngine;

/// <summary>
/// Marble colours, one per prefab of cls_gun_ctrl._go_marbles, in that order.
/// </summary>
public enum marble
{
	blue,
	green,
	red,
	yellow
}

public class cls_marble_ctrl : MonoBehaviour {
	public marble_init _marble_type;
	public marble _marble;
}
