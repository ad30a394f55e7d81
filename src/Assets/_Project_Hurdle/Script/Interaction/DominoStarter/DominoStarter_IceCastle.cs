/*
 * Opening animation that starts the domino run with a thrown icicle. Initlize stores the owner and
 * prepares the child out-effect, and Play hooks the child AnimationTrigger once and fires the
 * start trigger. When the animation sends "shoot", the icicle flies toward target, rotates, grows
 * and changes sprite. On arrival, the owner's first domino pack is hit, the camera shakes and a
 * ground-hit sprite appears.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using DG.Tweening;

public class DominoStarter_IceCastle : MonoBehaviour
{
    public Transform icicle = null;
    public PlayerType onwer;

    public AudioClip clipStart;
    public AudioClip clipHitGround;

    private SimpleEffect outEffect;

    public Animator mAnim;
    private bool mAddedEvent;

    public Transform spriteHitEffect;

    public void Initlize(PlayerType onwer)
    {
        this.onwer = onwer;

        Initlize_OutEffect();
    }

    private void Initlize_OutEffect()
    {
        outEffect = transform.GetComponentInChildren<SimpleEffect>();
        outEffect.Initlize();
    }

    public void Play()
    {
        AddEvent();

        PlayManager.GetInstance(PlayerType.Local);
        
        PlayAnimation();
    }

    void PlayAnimation()
    {
        mAnim.SetTrigger("start");
    }

    void AddEvent()
    {
        // The flag keeps repeated Play calls from subscribing the handler more than once.
        if(!mAddedEvent)
        {
            mAddedEvent = true;
            AnimationTrigger trigger = GetComponentInChildren<AnimationTrigger>();
            trigger.onMessage += OnMessageFromAnimation;
        }
    }

    void RevEvent()
    {
        if(mAddedEvent)
        {
            mAddedEvent = false;
            AnimationTrigger trigger = GetComponentInChildren<AnimationTrigger>();
            // The trigger is looked up again and may be missing, in which case the unsubscribe is
            // skipped.
            if (trigger != null)
            {
                trigger.onMessage -= OnMessageFromAnimation;
            }
        }
    }

    void OnDestroy()
    {
        RevEvent();
    }

    void OnMessageFromAnimation(string message)
    {
        if (message.Equals("shoot"))
        {
            ShootIcicle(() =>
                {
                    PSoundManager.ins.PlayOneShot(clipHitGround);
                    PGameCam.Ins.ShakeCamera();

                    ChangeSpriteForEnd();

                    DominoPack pack = PlayManager.GetInstance(onwer).pipeRoot.GetFirstDominoPackInFirstPipe();
                    pack.HitManual();

                    ShowSprite_GroundHit(pack);
                }
            );
        }
    }

    void ShowSprite_GroundHit(DominoPack pack)
    {
        Vector3 centerPos = pack.DominoLand.GetCenter();

        Vector3 dirNormal = (spriteHitEffect.position - centerPos).normalized;

        // Example: a land center at (0,0) and the sprite at (3,4) give direction (0.6,0.8), so it
        // moves to (0.3,0.4), half a unit from the center toward where it was.
        spriteHitEffect.position = centerPos + dirNormal * 0.5f;

        spriteHitEffect.gameObject.SetActive(true);
    }

    void ShootIcicle(Action _onFinish)
    {
        // 기존 뿌리기 만큼 이동 처리  
        Vector3 dir = (target.position - icicle.position).normalized;
        // The icicle stops one unit short of target along the throw direction, and _onFinish is
        // handed to the move.
        mVelocityMove.Move(target.position - dir * 1f, _onFinish);
        float angle = PUtil.Angle2D(dir);
        icicle.DORotate(new Vector3(0, 0, angle), 0.7f).SetEase(Ease.Linear);

        // After 0.2 seconds the icicle snaps to 0.4 scale, switches to its moving sprite and grows
        // back to full size over 0.4 seconds.
        DOVirtual.DelayedCall(0.2f, ShootIcicle2);
        PlayOutEffect();

        // 효과음 처리
        PSoundManager.ins.PlayOneShot(clipStart);
    }

    void PlayOutEffect()
    {
        outEffect.PlayAndInActive(2f);
    }

    void ShootIcicle2()
    {
        IcicleScaleForFlyStart();
        ChangeSpriteForMove();

        icicle.DOScale(Vector3.one, 0.4f)
            .SetEase(Ease.Linear);
    }

    void IcicleScaleForFlyStart()
    {
        icicle.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    void ChangeSpriteForMove()
    {
        mySprite.sprite = stMove;
    }

    void ChangeSpriteForEnd()
    {
        mySprite.sprite = stEnd;
    }

    public Transform target;

    public VelocityMove mVelocityMove;
    public SpriteRenderer mySprite;
    public Sprite stMove;
    public Sprite stEnd;
}
