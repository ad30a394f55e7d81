/*
 * Maps a difficulty to its score multiplier: 1 for Easy, 1.5 for Normal and 2 for Hard.
 */
using UnityEngine;

public class GameValue
{
    public static float DifficultyToScoreFactor(Difficulty _difficulty)
    {
        // Any difficulty without a case keeps the default factor of 1.
        float factor = 1;
        switch (_difficulty)
        {
            case Difficulty.Easy:
                factor = 1f;
                break;
            case Difficulty.Normal:
                factor = 1.5f;
                break;
            case Difficulty.Hard:
                factor = 2f;
                break;
        }

        return factor;
    }
}
