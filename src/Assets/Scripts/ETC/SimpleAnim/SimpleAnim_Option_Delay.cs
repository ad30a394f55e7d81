/*
 * On Awake, adds plusDelay once to the delay of every SimpleAnim on the same GameObject; a
 * plusDelay of zero leaves them unchanged.
 */
using UnityEngine;

public class SimpleAnim_Option_Delay : MonoBehaviour
{
    public float plusDelay;

    void Awake()
    {
        if (plusDelay == 0)
        {
            return;
        }

        SimpleAnim[] items = gameObject.GetComponents<SimpleAnim>();

        foreach (SimpleAnim item in items)
        {
            item.delay += plusDelay;
        }
    }
}
