/*
 * Drives an animated exit: after init, each frame flies the hero toward an aim point, then shrinks
 * and fades it while the exit point keeps spinning, then asks Game to show its end window and
 * destroys this component's object. init must run first, because Update reads hero and exitPointT.
 */
using UnityEngine;
public class ToPortal : MonoBehaviour
{
    GameObject hero;
   
    protected float dx, dy, rnd, ugol, speedX, speedY, speed;
   

    protected float myScale = 1f,myS=1f;

    /// <summary>
    /// Frame counter shared by both phases; it is reset to 0 when the flight ends.
    /// </summary>
    protected int go;
    int i;
    Vector2 aimPos;

    bool isA = true;
    /// <summary>
    /// 1 while flying toward aimPos, 2 while shrinking and fading.
    /// </summary>
    int status = 1;

     Transform exitPointT;
   
    public void init(GameObject _hero, Vector2 p,Transform exitPointT2)
    {
        
        exitPointT = exitPointT2;

       
        p.x -= 0.1f;
        p.y -= 0.1f;

        aimPos = p;
        hero = _hero;
        speed = 0.1f;
        // With the hero at (0,0) and aimPos at (1,0), the angle is 90, so setFly moves the hero
        // along +x.
        rnd = got_vracenie(hero.transform.position.x, hero.transform.position.y,   p.x,  p.y);
        setFly(rnd);
    }
    public void setFly(float n) {//устанавливаем скорости полёта по Х и У
        // An angle of 90 gives speedX 0.04 and speedY 0.
        speedY = -1f * Mathf.Cos(n * Mathf.Deg2Rad) * 0.04f;
        speedX = Mathf.Sin(n * Mathf.Deg2Rad) * 0.04f;
    }
    public float got_vracenie(float x1, float y1, float x2, float y2) {//вычисляет угол между двумя точками
        dx = x1 - x2;
        dy = y1 - y2;
        ugol = Mathf.Atan2(dx, dy);
        // Converts radians to degrees with the sign flipped, so the result matches setFly's
        // convention.
        return ((ugol * 360) / -6.283185307179586476925286766559f);
    }



    void Update()
    {
        if (isA)
        {
            exitPointT.Rotate(Vector3.forward, -8f);
            hero.transform.Rotate(Vector3.forward, 20f);
            
            if (status == 1)
            {

                go++;

                // Three steps of 0.004 each move the hero 0.012 per frame.
                for (i = 0; i <= 2; i++)
                {
                    setPos(hero, speedX * speed, speedY * speed);
                    // The go limit snaps the hero onto aimPos on the 31st frame, even if it has
                    // not reached it.
                    if (Vector2.Distance(hero.transform.position, aimPos) < 0.01f || go > 30)
                    {
                        hero.transform.position = aimPos;
                        status = 2;
                    
                        go = 0;
                        break;
                    }
                }
            }
            else
            {


                myScale -= 0.02f;
                myS -= 0.04f;
                hero.transform.localScale = new Vector3(myScale, myScale, 1);

                hero.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, myS);

                // This phase ends on its 18th frame, with scale at 0.64 and alpha at 0.28.
                if ((go += 1) > 17)
                {
                    isA = false;
                    GameObject.Find("mainScript").GetComponent<Game>().showEndWindow();
                    Destroy(gameObject);
                }
            }
        }

    }

    protected void setPos(GameObject obj, float dx, float dy)
    {
        obj.transform.position = new Vector2(obj.transform.position.x + dx, obj.transform.position.y + dy);
    }

   
}
