/*
 * Animates a light that runs along stretches of dash lands. StartIndicator walks every pack from
 * the given one and calls Play on the indicator of each Dash or BackDash land. Play records the
 * direction of the dash. It also marks the land where a run begins: the one with no Dash before it
 * for forward runs, or no BackDash after it for backward runs. Only that first land loops a signal
 * every 0.3 s. Each flash stays lit for 0.1 s and then passes to the next land in the dash
 * direction, so the light moves one land every 0.1 s.
 */
using UnityEngine;

public class DashIndicator : MonoBehaviour
{
    /// <summary>
    /// Guards Play so that a repeated StartIndicator does not start a second signal loop on the
    /// same land.
    /// </summary>
    bool mIsPlaying;
    private DominoPack myPack;
    private DominoLand myLand;

    public GameObject effectOn;
    public GameObject effectOff;

    bool mIsFirstDash;
    private bool mIsFoward;

    /// <summary>
    /// Visits every pack up to the end of the chain; packs without a land are skipped.
    /// </summary>
    internal static void StartIndicator(DominoPack firstDominoPack)
    {
        DominoPack pack = firstDominoPack;

        while (true)
        {
            if (pack == null)
            {
                break;
            }
            if (pack.DominoLand != null)
            {
                var type = pack.DominoLand.LandType;
                switch (type)
                {
                    case LandType.Dash:
                        {
                            (pack.DominoLand as DominoLand_Dash).dashIndicator.Play();
                            break;
                        }
                    case LandType.BackDash:
                        {
                            (pack.DominoLand as DominoLand_BackDash).dashIndicator.Play();
                            break;
                        }

                }
            }
            pack = pack.NextPack;
        }
    }

    public void Initlize(DominoPack myPack, DominoLand myLand)
    {
        // Starts with the off object shown and the on object hidden.
        this.myPack = myPack;
        this.myLand = myLand;

        HideEffect();
    }

    private void HideEffect()
    {
        effectOn.SetActive(false);
        effectOff.SetActive(true);
    }

    void Play()
    {
        if (mIsPlaying)
        {
            return;
        }
        mIsPlaying = true;

        // 앞으로 대시일 때
        if (myLand.LandType == LandType.Dash)
        {
            SetDirection_Foward();

            // 끊겼을 때
            if (myPack.PreviousPack == null || myPack.PreviousPack.Land.LandType != LandType.Dash)
            {
                // Example: lands Normal, Dash, Dash mark only the first Dash as the run start,
                // since only it has a non-Dash land before it.
                SetFirstDash();
            }
        }
        else if (myLand.LandType == LandType.BackDash)
        {
            SetDirection_Backward();

            // 끊겼을 때
            if (myPack.NextPack == null || myPack.NextPack.Land.LandType != LandType.BackDash)
            {
                // Backward runs begin at the far end: with BackDash, BackDash, Normal, the second
                // BackDash starts the run and the light travels back toward the first.
                SetFirstDash();
            }
        }

        // 이 대시 파우치가 대시의 시작이라면
        if (mIsFirstDash)
        {
            StartCoroutine(Start_Signal());
        }
    }

    System.Collections.IEnumerator Start_Signal()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            Start_Effect();
        }
    }

    private void Start_Effect()
    {
        // Lighting swaps the on and off objects; HideEffect swaps them back after 0.1 s.
        ShowEffect();

        StartCoroutine(Start_Effect_Routine());
    }

    // 이펙트 온
    private void ShowEffect()
    {
        effectOn.SetActive(true);
        effectOff.SetActive(false);
    }

    // 일정시간 후 이펙트 오프 + (다음 대시가 있다면) 다음 대시의 이펙트 온
    System.Collections.IEnumerator Start_Effect_Routine()
    {
        yield return new WaitForSeconds(0.1f);

        HideEffect();

        if (mIsFoward)
        {
            // 다음 대시가 있다면 다음 대시 이펙트 온
            if (myPack.NextPack != null)
            {
                // The light stops at the first pack without a Dash land; the next indicator is
                // found with GetComponent and is lit even if its own Play was never called.
                if (myPack.NextPack.DominoLand != null && myPack.NextPack.DominoLand.LandType == LandType.Dash)
                {
                    myPack.NextPack.DominoLand.GetComponent<DashIndicator>().Start_Effect();
                }
            }

        }
        else
        {
            // 다음 대시가 있다면 다음 대시 이펙트 온
            if (myPack.PreviousPack != null)
            {
                // Same hand-off toward earlier packs for backward runs, ending at the first pack
                // without a BackDash land.
                if (myPack.PreviousPack.DominoLand != null && myPack.PreviousPack.DominoLand.LandType == LandType.BackDash)
                {
                    myPack.PreviousPack.DominoLand.GetComponent<DashIndicator>().Start_Effect();
                }
            }
        }
    }

    private void SetFirstDash()
    {
        mIsFirstDash = true;
    }


    private void SetDirection_Backward()
    {
        mIsFoward = false;
    }

    private void SetDirection_Foward()
    {
        mIsFoward = true;
    }
}
