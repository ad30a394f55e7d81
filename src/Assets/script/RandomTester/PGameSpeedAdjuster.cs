/*
 * Stores a speed value and then asks the shared PGameSpeed instance to update.
 */
using UnityEngine;
using UnityEngine.UI;

public class PGameSpeedAdjuster
{
    public float gameSpeed;

    public void SetSpeed(float speed)
    {
        gameSpeed = speed;
        PGameSpeed.ins.UpdateGameSpeed();
    }
}
