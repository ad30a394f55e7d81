/*
 * While enabled, reads SystemInfo.batteryLevel every 5 real-time seconds and turns on the first
 * level + 1 icons in iconGreens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiDeviceStaus_Battery : MonoBehaviour
{
    public GameObject[] iconGreens;

    /// <summary>
    /// Unity stops coroutines when the object is deactivated, so polling restarts on each enable;
    /// StopAllCoroutines prevents two loops from running.
    /// </summary>
    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Co_CheckBattery());
    }

    /// <summary>
    /// At 0.9 or above the level is 2, at 0.5 or above it is 1, at 0.3 or above it is 0, and
    /// otherwise -1. Unity reports -1 when the level is unavailable, which hides every icon. For
    /// example, 0.6 gives level 1, so icons 0 and 1 are on.
    /// </summary>
    IEnumerator Co_CheckBattery()
    {
        while (true)
        {
            int level = 0;
            if(SystemInfo.batteryLevel >= 0.9f)
            {
                level = 2;
            }
            else if (SystemInfo.batteryLevel >= 0.5f)
            {
                level = 1;
            }
            else if (SystemInfo.batteryLevel >= 0.3f)
            {
                level = 0;
            }
            else
            {
                level = -1;
            }

            for (int i = 0; i < iconGreens.Length; i++)
            {
                if (level >= i)
                {
                    iconGreens[i].SetActive(true);
                }
                else
                {
                    iconGreens[i].SetActive(false);
                }
            }
            yield return new WaitForSecondsRealtime(5);
        }
    }
}
