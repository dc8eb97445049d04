using UnityEngine;

/// <summary>
/// A particle of the Menu's background. Menu moves it by speedX, speedY times speed and adds a
/// push to mySpeed when a press is near; the push is taken up into speed here.
/// </summary>
public class PointGo : MonoBehaviour {
	public float speedX;
	public float speedY;
	public float speed;
	public float mySpeed;
	public bool goMode;

	/// <summary>
	/// A random direction and a slow drift.
	/// </summary>
	protected virtual void Start(){
		setFly (Random.value * 360);
		speed = 0.02f + Random.value * 0.03f;
	}

	void Update(){
		speed += mySpeed;
		mySpeed = 0;
	}

	public void setFly(float n) {//скорости полёта по Х и У, как в ToPortal
		speedY = -1f * Mathf.Cos(n * 0.01745329251994329576923690768489f) * 0.04f;
		speedX = Mathf.Sin(n * 0.01745329251994329576923690768489f) * 0.04f;
	}
}
