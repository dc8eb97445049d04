/*
 * Component with only a public skin reference that other code sets and reads; it has no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Arrow : MonoBehaviour
{
    public GameObject skin;


}
