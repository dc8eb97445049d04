/*
 * Holds a position, a scale of 1 and an up flag for other code; free destroys the whole
 * GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpeedDrag : MonoBehaviour
{
    public Vector2 pos;


    public float myScale = 1;
    public bool goUp = true;
    

    public void free()
    {
        Destroy(gameObject);
    }



}
