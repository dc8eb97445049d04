/*
 * init caches the renderer and parks the object inactive with this component disabled. reInit
 * reactivates the object, clears both mode flags and sets its scale to 0.05. reInit does not
 * enable the component again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonWave : MonoBehaviour
{
    public GameObject skin;

    public bool softMode;
    public bool hardMode;

    public SpriteRenderer sp;

    public float myScale = 0.05f;

    //скин съемных кнопок


    public void init()
    {
        skin = this.gameObject;
        sp = skin.GetComponent<SpriteRenderer>();

        skin.SetActive(false);
        enabled = false;
    }

    public void reInit()
    {
        skin.SetActive(true);
        softMode = false;
        hardMode = false;
        myScale = 0.05f;
        skin.transform.localScale = new Vector3(myScale, myScale, 1);
    }
}
