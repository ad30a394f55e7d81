/*
 * Shows or hides the target object, and does nothing while target is unassigned.
 */
using UnityEngine;

public class DashEffectOnOff : MonoBehaviour
{
    public GameObject target;

    public void ActiveEffect(bool _b)
    {
        if (target != null)
        {
            target.SetActive(_b);
        }
    }
}
