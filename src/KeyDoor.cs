/*
 * Holds a position, a next-wave number, an id and an end flag for other code. free destroys the
 * whole GameObject, not just this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KeyDoor : MonoBehaviour
{
    public Vector2 pos;
    public int nextWave;
    public int idKey;

    public bool isEnd;

    public void free()
    {
        Destroy(gameObject);
    }



}
