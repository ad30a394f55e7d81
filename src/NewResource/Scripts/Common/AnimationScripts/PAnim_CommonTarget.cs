/*
 * Holds a shared target and delay for the PAnim components on the same GameObject. One method
 * pushes the target into each of them through FillTargetByCommonTarget, and the other pushes the
 * delay through FillDelayByCommonTarget.
 */
using UnityEngine;

public class PAnim_CommonTarget : MonoBehaviour {

    public float delay = 0;
    public GameObject target;

	public void FillCommonTargetForPAnim () {
		foreach(var anim in GetComponents<PAnim>())
        {
            anim.FillTargetByCommonTarget();
        }
	}
	
    public void FillCommonDelayForPanim()
    {
        foreach (var anim in GetComponents<PAnim>())
        {
            anim.FillDelayByCommonTarget();
        }
    }
}
