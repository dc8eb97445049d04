using UnityEngine;

/// <summary>
/// A bubble of the Menu's background; Menu sets dist from the bubble's scale, and smaller bubbles
/// drift slower.
/// </summary>
public class BubbleGo : PointGo {
	public float dist;

	protected override void Start(){
		setFly (Random.value * 360);
		speed = dist * 0.1f;
	}
}
