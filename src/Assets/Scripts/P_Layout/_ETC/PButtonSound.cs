/*
 * OnClick plays clipClick through PUi.ins, or the parameterless PlayAudioClick when no clip is
 * set.
 */
using UnityEngine;

public class PButtonSound : MonoBehaviour 
{
    public AudioClip clipClick;
    public void OnClick()
	{
        if(clipClick != null)
        {
            PUi.ins.PlayAudioClick(clipClick);
        }
        else
        {
            PUi.ins.PlayAudioClick();
        }
    }
}
