/*
 * Patrols an object back and forth between two points, one step per call to go. init records the
 * start as pos1 and finds pos2 by stepping along the facing direction, then places a zone collider
 * at each end. go runs four states: move to pos2, turn clockwise until a ray along the up axis
 * hits the pos1 collider, move back to pos1, then turn counterclockwise until the ray hits the
 * pos2 collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour
{

    public GameObject skin;
    public GameObject ns;

    public Vector2 pos1;
    public Vector2 pos2;

    public BoxCollider2D col1;
    public BoxCollider2D col2;

    public float dist2;
    public float dist;


    protected RaycastHit2D[] hit;
    Ray2D ray;


    private float speed = 0;
    private float speed1;

    private float speed2 = 0.01f;

    private float i;
    private float i2;

    private int iH;

    private int status = 1;


    public void init(int r,int d, float s)
    {
        // Cruise speed per call, for example s = 2 gives (0.02 + 0.02) / 2 = 0.02 and s = 0 gives
        // 0.01.
        speed1 = (0.02f + s * 0.01f) / 2;
        speed = speed1;

        skin = this.gameObject;

        pos1 = skin.transform.position;
        // Rotation is -r degrees about z, so a positive r turns the object clockwise.
        skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -r));



        


         // Walks the path in 0.01 steps along the local up axis just set. For example, d = 5 gives
         // 1.0 unit, about 100 steps, and the last step can overshoot slightly. The object is then
         // put back at pos1.
         dist = 0.2f * d;
         dist2 = 0;
        while (dist > dist2)
        {
            skin.transform.Translate(0, speed2, 0);
            dist2 += speed2;
        }
        pos2 = skin.transform.position;
        dist *= 0.7f;
        skin.transform.position = pos1;


        // These two colliders mark the path ends; states 2 and 4 stop turning only when a ray hits
        // the one at the opposite end. The prefab must carry a BoxCollider2D.
        ns = Instantiate(Resources.Load("obj/EnemyZone")) as GameObject;
        ns.transform.position = pos1;
        col1 = ns.GetComponent<BoxCollider2D>();

        ns = Instantiate(Resources.Load("obj/EnemyZone")) as GameObject;
        ns.transform.position = pos2;
        col2 = ns.GetComponent<BoxCollider2D>();
    }




    public void go()
    {
        // Movement runs in every state, so while turning the object still drifts at speed2 = 0.01
        // per call.
        skin.transform.Translate(0, speed, 0);


        if (status == 1)
        {
            // Within 0.32 units of pos2 the object stops cruising and starts turning.
            if (Vector2.Distance(pos2, skin.transform.position)<0.32f)
            {
                status = 2;
                speed = speed2;
            }
        }
        else if (status == 2)
        {
            // Turns in two 3-degree steps per call, casting after each, and returns as soon as the
            // ray meets col1. A full miss turns 6 degrees.
            for (i = 0; i <= 1; i++)
            {
                skin.transform.Rotate(Vector3.forward, -3);
                ray = new Ray2D(skin.transform.position, skin.transform.up);
                hit = Physics2D.RaycastAll(ray.origin, ray.direction);
                if (hit != null)
                {
                    for (iH = 0; iH < hit.Length; iH++)
                    {
                        if (hit[iH].collider != null)
                        {
                            if (hit[iH].collider == col1)
                            {
                                status = 3;

                                speed = speed1;
                                return;
                            }
                        }
                    }
                }
            }

        }
        else if (status == 3)
        {


            if (Vector2.Distance(pos1, skin.transform.position)<0.32f)
            {
                status = 4;
                speed = speed2;
            }
        }
        else if (status == 4)
        {
            // Mirror of state 2: it turns counterclockwise until facing the col2 end, then resumes
            // cruising toward pos2.
            for (i = 0; i <= 1; i++)
            {
                skin.transform.Rotate(Vector3.forward, 3);
                ray = new Ray2D(skin.transform.position, skin.transform.up);
                hit = Physics2D.RaycastAll(ray.origin, ray.direction);
                if (hit != null)
                {
                    for (iH = 0; iH < hit.Length; iH++)
                    {
                        if (hit[iH].collider != null)
                        {
                            if (hit[iH].collider == col2)
                            {
                                status = 1;
                                speed = speed1;
                                return;
                            }
                        }
                    }
                }
            }

        }
    }



    public void trace(object n)
    {
        Debug.Log(n);
    }

}
