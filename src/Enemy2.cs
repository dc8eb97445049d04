/*
 * Stationary shooter advanced by doAction. State 1 counts up to 300, shows the warning zone near
 * the end, then plays the attack animation and enters state 2. In state 2, on the 21st count it
 * hides the zone and has Game spawn an arrow at the object's position and angle. It returns to
 * state 1 when the attack clip has fully played.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy2 : MonoBehaviour
{

    public GameObject skin;
    public GameObject zone;
    public Animator _an;
    public Vector2 pos;


    private int goShotTime;

    private Game _game;

    private int rot;

    private int status = 1;

    

    public void init(int r)
    {
        skin = this.gameObject;
        skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -r));

        pos = skin.transform.position;
        _an = skin.GetComponent<Animator>();
        rot = r;

        


        zone = Instantiate(Resources.Load("obj/Enemy2Zone")) as GameObject;
        zone.transform.position = pos;
        zone.SetActive(false);

        // A random start from 0 to 299 puts several enemies at different points of the cycle, so
        // they do not all attack together.
        goShotTime = _rnd(300);

        // Requires a scene object named mainScript carrying Game, which doAction uses to spawn
        // arrows.
        _game = GameObject.Find("mainScript").GetComponent<Game>();
    }


    public void doAction()
    {
        if (status == 1)
        {
            // The warning zone shows 20 frames before the attack starts, or at once after a later start.
            if (goShotTime >= 280)
            {
                zone.SetActive(true);
            }
            // The increment happens before the compare, so from 0 the attack begins on the 301st
            // call.
            if ((goShotTime += 1) > 300)
            {
                goShotTime = 0;
                _an.Play("attack", -1, 0);
                _an.speed = 1;
                status = 2;
            }
        }
        else if (status == 2)
        {
            goShotTime++;
            if (goShotTime == 21)
            {
                zone.SetActive(false);
                _game.addArrow(pos,rot);
            }
            // normalizedTime reaching 1 means the attack clip has played through once.
            if (_an.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                status = 1;
                goShotTime = 0;
                _an.Play("stay", -1, 0);
            }
        }
    }

    protected int _rnd(int n)
    {
        return Random.Range(0, n);
    }





}
