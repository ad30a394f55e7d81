/*
 * While enabled, checks every 5 real-time seconds and shows the icon only when the battery status
 * is Charging; Full, Discharging, NotCharging and Unknown hide it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiDeviceStaus_Charge : MonoBehaviour
{
    public GameObject icon;

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Co_CheckCharge());
    }

    IEnumerator Co_CheckCharge()
    {
        while (true)
        {
            if(SystemInfo.batteryStatus == BatteryStatus.Charging)
            {
                icon.SetActive(true);
            }
            else
            {
                icon.SetActive(false);
            }

            yield return new WaitForSecondsRealtime(5);
        }
    }
}
