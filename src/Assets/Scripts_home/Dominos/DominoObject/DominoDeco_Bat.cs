/*
 * A decoration tied to a domino pack: it starts in its "land" motion, takes a colour picked by
 * chapter, and flies off and fades when its pack is hit. Initlize sets a fixed local offset,
 * subscribes once to the pack's onHitted, and colours every listed sprite renderer. A hit starts a
 * fade routine and a flight routine that run together until the fade routine destroys the object
 * two seconds later.
 */
using DG.Tweening;
using UnityEngine;

public class DominoDeco_Bat : MonoBehaviour
{

    /// <summary>
    /// Chapter colours are parsed once from hex strings and shared by all instances.
    /// </summary>
    private static Color m_color_2 = PUtil.MakeColorFromHex("FDDF86");
    private static Color m_color_4 = PUtil.MakeColorFromHex("54425f");
    private static Color m_color_8 = PUtil.MakeColorFromHex("30531D");


    private static Color m_color_9 = PUtil.MakeColorFromHex("272752");
    private static Color m_color_10 = PUtil.MakeColorFromHex("770404");


    public PAnimator anim;

    private DominoPack myPack;
    public SpriteRenderer[] m_allRenderer;


    private bool mAddEvent;
    public SpriteAlpha mSpriteAlpha;


    public void Awake()
    {
        anim.SetMotion("land");
    }

    internal void Initlize(DominoPack _pack, int _chapter)
    {
        myPack = _pack;
        transform.localPosition = new Vector3(0, -1.3f, 0);
        AddEvent();
        ChangeColorByChapter(_chapter);
    }

    private void ChangeColorByChapter(int _chapter)
    {
        // Chapters 1 and 3 and any unlisted chapter get black; 2 and 6 share one colour; 5 and 7
        // get white; 4, 8, 9 and 10 each have their own colour.
        switch (_chapter)
        {
            case 1:
            case 3:
                ChangeColor(Color.black);
                break;
            case 6:
            case 2:
                ChangeColor(m_color_2);
                break;
            case 4:
                ChangeColor(m_color_4);
                break;

            case 5:
            case 7:
                ChangeColor(Color.white);
                break;


            case 8:
                ChangeColor(m_color_8);
                break;

            case 9:
                ChangeColor(m_color_9);
                break;

            case 10:
                ChangeColor(m_color_10);
                break;


            default:
                ChangeColor(Color.black);
                break;
        }

    }

    private void ChangeColor(Color _color)
    {
        for (int k = 0; k < m_allRenderer.Length; k++)
        {
            m_allRenderer[k].color = _color;
        }
    }

    private void AddEvent()
    {
        // The flag keeps a repeated Initlize from subscribing the hit handler a second time.
        if (mAddEvent == false)
        {
            mAddEvent = true;
            myPack.onHitted += OnPackHitted;
        }
    }
    private void OnPackHitted()
    {
        // Stopping first makes a second hit restart both routines instead of running extra copies
        // alongside them.
        StopAllCoroutines();

        StartCoroutine(FadeOutRoutine());
        StartCoroutine(FlyRoutine());

    }

    System.Collections.IEnumerator FadeOutRoutine()
    {
        // Waits 1 s, fades over 1 s, then destroys the object, which also ends the endless flight
        // loop.
        yield return new WaitForSeconds(1f);
        mSpriteAlpha.FadeOut(1f);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
    System.Collections.IEnumerator FlyRoutine()
    {
        // Detaching lets the bat move in world space, free of its former parent's motion, with its
        // rotation reset to upright.
        transform.SetParent(null); transform.localRotation = Quaternion.identity;

        // Starts in a random direction at up to 20 units per second and turns toward a random
        // velocity of up to 30, changing by at most 5 units per second each second.
        var _velocity = UnityEngine.Random.insideUnitCircle;
        _velocity *= UnityEngine.Random.Range(10f, 20f);
        var _nextVelocity = UnityEngine.Random.insideUnitCircle;
        _nextVelocity *= 30;
        var _tn = transform;
        anim.SetMotion("fly");
        while (true)
        {
            _tn.position += (Vector3)(_velocity * Time.deltaTime);
            _velocity = Vector3.MoveTowards(_velocity, _nextVelocity, Time.deltaTime * 5);
            yield return null;
        }
    }
}
