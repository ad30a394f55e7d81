/*
 * Shows a pet energy gauge. Initlize empties it, and UpdateEnergy fills it from energy out of 100,
 * or fully once power is 3 or more.
 */
using UnityEngine;

public class UiPet : MonoBehaviour
{
    public static UiPet Ins { get; private set; }

    [Header("-수동연결-")]
    public UISprite mEnergyGauge;

    private void Awake()
    {
        Ins = this;
    }
    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void Initlize()
    {
        mEnergyGauge.fillAmount = 0f;
    }

    public void UpdateEnergy(int energy, int power)
    {
        if (power >= 3)
        {
            mEnergyGauge.fillAmount = 1f;
            return;
        }
        // For example, energy 45 with power 2 gives fillAmount 0.45.
        mEnergyGauge.fillAmount = energy / 100f;
    }
}
