/*
 * Data-only component with a position, its own id and a target number for other code to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleport : MonoBehaviour
{
    public Vector2 pos;
    public int id;
    public int target;


}
