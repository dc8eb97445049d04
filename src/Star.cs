/*
 * Holds a position, a mode flag, a renderer and a scale for other code; free destroys the whole
 * GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Star : MonoBehaviour
{
    public Vector2 pos;
    public bool goMode;

    public SpriteRenderer sp;

    public float myScale = 1;

    public void free()
    {
        Destroy(gameObject);
    }



}
