/*
 * Gives a clickable sprite press feedback by scaling it to 0.95 while pressed and back to 1 on
 * release or when the pointer leaves. Mouse events need a collider, which DataF adds alongside
 * this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonMode : MonoBehaviour
{


	private Vector3 state1;
	private Vector3 state2;



	void Start()
	{
		state1 = new Vector3(1, 1, 0);
		state2 = new Vector3(0.95f, 0.95f, 0);
	}


	void OnMouseExit()
	{
		gameObject.transform.localScale = state1;
	}

	void OnMouseDown()
	{
		gameObject.transform.localScale = state2;
	}

	void OnMouseUp()
	{
		gameObject.transform.localScale = state1;
	}


}
