/*
 * Shows a blocking layer and registers the empty Dumi callback with PBackKey at the given depth,
 * removing it again on hide.
 */
using UnityEngine;

public class PUiFrontBlind : MonoBehaviour
{
    public void Active(int _depth)
    {

        PBackKey.Ins.AddOnClose(_depth, Dumi);
        gameObject.SetActive(true);
    }
    public void InActive()
    {

        PBackKey.Ins.RemoveOnClose(Dumi);
        gameObject.SetActive(false);
    }
    public void Dumi() { }
}
