/*
 * A land that plays a stream animation when stepped on and can turn into a normal land. Initlize
 * subscribes the animation to the base step events once. ChangeNormal shows the normal graphic,
 * hides the animation, raises onChangedNormal and unsubscribes, so later steps no longer drive the
 * animation. PlaceReleaseLand hides the normal graphic again.
 */
using System;
using UnityEngine;

public class DominoLand_Stream : DominoLand
{
    [Header("-수동연결-")]
    public Transform pack;
    public GameObject goNormal;
    public StreamAnim_1 stremAnim1;

    private DominoPack myPack;
    public override LandType LandType => global::LandType.Stream;

    internal event Action onChangedNormal = delegate { };

    public void ChangeNormal()
    {

        goNormal.SetActive(true);
        stremAnim1.Hide();

        onChangedNormal();

        RevEvent();
    }

    /// <summary>
    /// Tracks the subscription, so AddEvent subscribes only when unsubscribed and RevEvent removes
    /// the handlers only when they are attached.
    /// </summary>
    private bool mAddEvent;
    private void RevEvent()
    {
        if (mAddEvent)
        {
            mAddEvent = false;
            onStepOn -= OnStepOn;
            onStepOut -= OnStepOut;
        }
    }

    public override void Initlize(DominoPack pack)
    {
        myPack = pack;
        AddEvent();
    }

    private void AddEvent()
    {
        if (mAddEvent == false)
        {
            mAddEvent = true;
            onStepOn += OnStepOn;
            onStepOut += OnStepOut;
        }
    }

    private void OnStepOut()
    {
        stremAnim1.StepOut();
    }

    private void OnStepOn()
    {
        stremAnim1.StepOn();
    }

    public void PlaceReleaseLand()
    {
        goNormal.SetActive(false);
    }
}
