/*
 * While enabled, reads Application.internetReachability every 5 real-time seconds and shows
 * exactly one of the wifi, mobile data or failure icons. This value reports which route is
 * available rather than a confirmed connection. Polling restarts on each enable because
 * deactivation stops coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiDeviceStaus_NetConnection : MonoBehaviour
{
    public GameObject icon_wifi;
    public GameObject icon_data;
    public GameObject icon_netFail;

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Co_CheckConnection());
    }

    IEnumerator Co_CheckConnection()
    {
        while(true)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                icon_wifi.SetActive(false);
                icon_data.SetActive(false);
                icon_netFail.SetActive(true);
            }
            else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                icon_wifi.SetActive(true);
                icon_data.SetActive(false);
                icon_netFail.SetActive(false);
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                icon_wifi.SetActive(false);
                icon_data.SetActive(true);
                icon_netFail.SetActive(false);
            }

            yield return new WaitForSecondsRealtime(5);
        }
    }
}
