using UnityEngine;

// 작은 스트림 랜드의 착지 애니메이션 (StreamAnim_1 처럼): 밟으면 보이고 착지 모션, 떠나면 떠나는 모션.
public class AnimLanding : MonoBehaviour
{
    public Animator anim;

    internal void StepOn()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("StepOn");
    }

    internal void StepOut()
    {
        anim.SetTrigger("StepOut");
    }
}
