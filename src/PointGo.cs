using UnityEngine;

/// <summary>
/// A particle of the Menu's background. Menu moves it by speedX, speedY times speed and pushes it
/// away from a press.
/// </summary>
public class PointGo : MonoBehaviour {
	public float speedX;
	public float speedY;
	public float speed;
	public bool goMode;

	/// <summary>
	/// The push that Menu adds goes straight into speed, which Menu then slows again.
	/// </summary>
	public float mySpeed { get { return speed; } set { speed = value; } }

	/// <summary>
	/// A random direction and a slow drift.
	/// </summary>
	protected virtual void Start(){
		setFly (Random.value * 360);
		speed = 0.02f + Random.value * 0.03f;
	}

	public void setFly(float n) {// speeds along X and Y, as ToPortal sets them
		speedY = -1f * Mathf.Cos(n * Mathf.Deg2Rad) * 0.04f;
		speedX = Mathf.Sin(n * Mathf.Deg2Rad) * 0.04f;
	}
}
