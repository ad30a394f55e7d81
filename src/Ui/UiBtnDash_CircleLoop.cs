/*
 * Plays the ring items round-robin, so rings that overlap use different objects.
 */
using UnityEngine;

public class UiBtnDash_CircleLoop : MonoBehaviour {

    public CircleLoopItem[] allCircleLoopItem;
    int index = 0;
    internal void PlayOne( float size) {
        allCircleLoopItem[index].Play( size);
        // With three items the order is 0, 1, 2, 0, and so on.
        index++;
        if ( index >= allCircleLoopItem.Length) {
            index = 0;
        }
    }
}
