/*
 * Each frame, stretches a child sprite's height to the distance from this object to target.
 */
using UnityEngine;

public class PTong_Link_Adjust : MonoBehaviour
{
    public Transform target;
    private SpriteRenderer mySpriteRenderer;
    private Transform myTn;

    private void Awake()
    {
        myTn = transform;
        mySpriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        var _sizeY = (target.position - myTn.position).magnitude;


        // SpriteRenderer.size takes effect only in the Sliced or Tiled draw modes.
        var _spriteRender = mySpriteRenderer.size;
        _spriteRender.y = _sizeY;
        mySpriteRenderer.size = _spriteRender;
    }
}
