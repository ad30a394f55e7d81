/*
 * Inspector switches: ticking initlize or playAnim runs animRoot.Initlize or
 * animRoot.Play(animName) once on the next frame, then clears the flag.
 */
using UnityEngine;

public class UAnimTest : MonoBehaviour
{
    public bool initlize;
    public bool playAnim;
    public UAnimRoot animRoot;
    public string animName;

    void Update()
    {
        if (initlize == true)
        {
            initlize = false;
            animRoot.Initlize();
        }

        if (playAnim == true)
        {
            playAnim = false;
            animRoot.Play(animName);
        }
    }
}
