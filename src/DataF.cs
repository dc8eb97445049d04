/*
 * Base class of helpers for game scripts. It holds scratch fields for subclasses, builds sprite
 * objects from Resources, offers position and flip helpers, and wraps PlayerPrefs and sound. The
 * hit tests read the hit array and index iH set by the subclass, plus namePressed as an instance
 * id. initSound must run before playS, because playS uses the Sounds component found there.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataF : MonoBehaviour
{


    //-----------Integers-------------
    protected int i;
    protected int i2;
    protected int i3;
    protected int i4;
    protected int i5;
    protected int i6;
    protected int iH;
    protected int j;

    //-----------Speed----------------
    protected float dx;
    protected float dy;
    protected float rnd;
    protected float rnd1;
    protected float rnd2;
    protected float rnd3;
    protected float rnd4;
    protected float rnd5;
    protected float rnd6;
    protected float rnd7;
    protected float ugol;

    //-----------Random----------------
    protected int iRnd1;
    protected int iRnd2;
    protected int iRnd3;
    protected int iRnd4;
    protected int iRnd5;
    protected int iRnd6;
    protected int iRnd7;
    protected bool rndBool;

    //------------String---------------
    protected string tx;
    protected int namePressed;

    protected Sounds _so;
    protected Music _music;

    //--------------Vector--------------

    protected Vector2 vpos1;
    protected Vector2 vpos2;
    protected Vector2 pos3;

    //------------SPRITE-------------


    protected Texture2D tex;
    protected Sprite spriteTemp;
    protected SpriteRenderer SR;

    //-------------Objects-----------

    protected GameObject newSprite;
    protected GameObject ns;

    protected RaycastHit2D[] hit;

    //--------------Atlas-------
    protected Sprite[] sprites;
    Dictionary<string, Sprite> dictSprites = new Dictionary<string, Sprite>();

    //------------------------new---------------------

    protected GameObject _spO(GameObject obj, string atlasName, string objName, string zone, int layerSort)//загрузка без листа
    {
        // Whatever the caller passes as obj is replaced by a new object, so only the returned
        // reference is meaningful.
        obj = new GameObject();
        obj.AddComponent<SpriteRenderer>();
        obj.GetComponent<SpriteRenderer>().sortingLayerName = zone;
        obj.GetComponent<SpriteRenderer>().sortingOrder = layerSort;
        _sp(obj, atlasName, objName);
        return obj;
    }

    /// <summary>
    /// Loads one sprite by path rather than from a sheet; if Resources.Load finds nothing, the
    /// renderer's sprite stays null.
    /// </summary>
    protected GameObject _spOs(GameObject obj, string spritePath, string zone, int layerSort)//загрузка без листа
    {
        obj = new GameObject();
        obj.AddComponent<SpriteRenderer>();
        obj.GetComponent<SpriteRenderer>().sortingLayerName = zone;
        obj.GetComponent<SpriteRenderer>().sortingOrder = layerSort;
        obj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath);//загружаем спрайты
        return obj;
    }


    /// <summary>
    /// Builds a sprite like _spO, then makes it clickable with ButtonMode press scaling and a box
    /// collider for the mouse events.
    /// </summary>
    protected GameObject _spB(GameObject obj, string atlasName, string objName, string zone, int layerSort)//загрузка кнопок без листа
    {
        obj = new GameObject();

        obj.AddComponent<SpriteRenderer>();
        obj.GetComponent<SpriteRenderer>().sortingLayerName = zone;
        obj.GetComponent<SpriteRenderer>().sortingOrder = layerSort;
        _sp(obj, atlasName, objName);

        obj.AddComponent<ButtonMode>();
        obj.AddComponent<BoxCollider2D>();
        // The collider is sized from the sprite _sp just assigned, so _sp must run first; a null
        // sprite here would throw.
        obj.GetComponent<BoxCollider2D>().size = new Vector2(obj.GetComponent<SpriteRenderer>().sprite.bounds.size.x, obj.GetComponent<SpriteRenderer>().sprite.bounds.size.y);
        return obj;
    }

    /// <summary>
    /// Reloads every sprite under atlasName on each call and rebuilds the name table. A name not in
    /// the sheet throws KeyNotFoundException, and two sprites sharing a name make Add throw.
    /// </summary>
    protected void _sp(GameObject obj, string atlasName, string spriteName)// не лист есди(папка)
    {
        sprites = Resources.LoadAll<Sprite>(atlasName);
        // Cleared first so the next call can Add the same names again, even after a failed lookup.
        dictSprites.Clear();
        foreach (Sprite s in sprites)
        {
            dictSprites.Add(s.name, s);
        }
        obj.GetComponent<SpriteRenderer>().sprite = dictSprites[spriteName];//то что нужно загружаем
    }

    /// <summary>
    /// The object must already carry a SpriteMask.
    /// </summary>
    protected void _spM(GameObject obj, string spritePath)
    {
        obj.GetComponent<SpriteMask>().sprite = Resources.Load<Sprite>(spritePath);//загружаем спрайты
    }

    /// <summary>
    /// The object must already carry a SpriteRenderer.
    /// </summary>
    protected void _zone(GameObject obj, string zone, int layerSort)
    {
        obj.GetComponent<SpriteRenderer>().sortingLayerName = zone;
        obj.GetComponent<SpriteRenderer>().sortingOrder = layerSort;
    }



    /// <summary>
    /// Assigning a Vector2 to position also sets z to 0.
    /// </summary>
    protected void setExactPos(GameObject obj, float dx, float dy)//постоянная координата
    {
        obj.transform.position = new Vector2(dx, dy);
    }

    /// <summary>
    /// Offsets from the current world position. For example, at (1, 2) with dx 0.5 and dy -1 the
    /// object ends at (1.5, 1); z becomes 0.
    /// </summary>
    protected void setPos(GameObject obj, float dx, float dy)//добавляем к текущей координате
    {
        obj.transform.position = new Vector2(obj.transform.position.x + dx, obj.transform.position.y + dy);
    }
    protected void setLocalPos(GameObject obj, float dx, float dy)
    {
        obj.transform.localPosition = new Vector2(obj.transform.localPosition.x + dx, obj.transform.localPosition.y + dy);
    }
    /// <summary>
    /// Same as setExactPos but relative to the parent, and z also becomes 0.
    /// </summary>
    protected void setLocalExactPos(GameObject obj, float dx, float dy)
    {
        obj.transform.localPosition = new Vector2(dx, dy);
    }

    /// <summary>
    /// Parents the AnyText prefab under the object named canvas with worldPositionStays false, so
    /// it keeps the prefab's local layout. canvas must name an active object, or Find returns null
    /// and SetParent throws.
    /// </summary>
    protected GameObject _text(string canvas)//текст UI
    {
        ns = Instantiate(Resources.Load("main/other/AnyText")) as GameObject;
        ns.transform.SetParent(GameObject.Find(canvas).transform, false);
        return ns;
    }

    /// <summary>
    /// Mirrors horizontally by negating the x scale; calling it twice restores the original.
    /// </summary>
    protected void _scale(GameObject obj)
    {
        obj.transform.localScale = new Vector3(-1 * obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
    }

    /// <summary>
    /// Same clickable setup as the tail of _spB, for an object that already has a SpriteRenderer
    /// with a sprite.
    /// </summary>
    public void addButton(GameObject obj)
    {
        obj.AddComponent<ButtonMode>();
        obj.AddComponent<BoxCollider2D>();
        obj.GetComponent<BoxCollider2D>().size = new Vector2(obj.GetComponent<SpriteRenderer>().sprite.bounds.size.x, obj.GetComponent<SpriteRenderer>().sprite.bounds.size.y);
    }


    /// <summary>
    /// True only when the hit at index iH is obj and namePressed also holds obj's instance id.
    /// </summary>
    protected bool _over(GameObject obj)
    {
        if (hit[iH].transform.GetInstanceID() == obj.transform.GetInstanceID() && namePressed == obj.transform.GetInstanceID())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike _over, this checks only the current hit and ignores namePressed.
    /// </summary>
    protected bool _down(GameObject obj)
    {
        if (hit[iH].transform.GetInstanceID() == obj.transform.GetInstanceID() )
        {
            return true;
        }

        return false;
    }




    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that was never set.
    /// </summary>
    protected int save(string n)
    {
        return PlayerPrefs.GetInt(n);
    }

    protected void keep(string n, int d)
    {
        PlayerPrefs.SetInt(n, d);
    }


    /// <summary>
    /// Finds the objects by the names SFX and Music, which Sounds.init and Music.init give
    /// themselves, so those must exist first. musicStart does nothing if music is already running.
    /// </summary>
    protected void initSound()
    {
        _so = GameObject.Find("SFX").GetComponent<Sounds>();
        _music = GameObject.Find("Music").GetComponent<Music>();
        _music.musicStart("musicGame");
    }

    protected void playS(string n)
    {
        _so.so(n);
    }




    protected int _rnd(int n)
    {
        return Random.Range(0, n);
    }




    public void trace(object n)
    {
        Debug.Log(n);
    }



    /// <summary>
    /// Pads to four digits for 0 to 99: 5 gives 0005 and 42 gives 0042. From 100 on the result
    /// grows, for example 123 gives 00123.
    /// </summary>
    protected string getN(int n)
    {

        if (n < 10)
        {
            return "000" + n;
        }
        else
        {
            return "00" + n;
        }

    }


    /// <summary>
    /// Returns the z rotation in degrees that turns an object's up axis from (x2, y2) toward (x1,
    /// y1). A target directly above gives 0, and one to the right gives atan2(1, 0) × 360 / -2π =
    /// -90. It also overwrites the shared dx, dy and ugol fields.
    /// </summary>
    public float got_vracenie(float x1, float y1, float x2, float y2)//вращение 
    {
        dx = x1 - x2;
        dy = y1 - y2;
        ugol = Mathf.Atan2(dx, dy);
        return ugol * 360 / -6.2831855f;
    }








}
