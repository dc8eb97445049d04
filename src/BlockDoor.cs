/*
 * Data-only component holding a block id, an end flag, a renderer and a scale value for other code
 * to use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlockDoor : MonoBehaviour
{
    public int idBlock;
    public bool toEnd;

    public SpriteRenderer sp;

    public float myS = 1;
    



}
