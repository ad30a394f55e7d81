/*
 * Groups every UAnimBase under each direct child by the child's name and records each group's
 * length. Play stops the previously played group and then starts each member of the named one.
 * Initlize must run before Play, Stop or GetLength, and an unknown name throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class UAnimRoot : MonoBehaviour
{
    Dictionary<string, List<UAnimBase>> mDicAnim;

    Dictionary<string, float> mDicAnimLength;

    public void Initlize()
    {
        mDicAnim = new Dictionary<string, List<UAnimBase>>();

        mDicAnimLength = new Dictionary<string, float>();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            // The true argument includes inactive objects, and the child itself is searched too.
            List<UAnimBase> items = new List<UAnimBase>(child.GetComponentsInChildren<UAnimBase>(true));


            mDicAnim.Add(child.name, items);

            mDicAnimLength.Add(child.name, CalAnimationTime(items));
        }
    }

    /// <summary>
    /// Returns the longest totalEaseTime in the group: 0.5, 1.2 and 0.8 give 1.2, and an empty
    /// group gives 0.
    /// </summary>
    float CalAnimationTime(List<UAnimBase> _item)
    {
        float result = 0;
        for (int i = 0; i < _item.Count; i++)
        {
            if (_item[i].totalEaseTime > result)
            {
                result = _item[i].totalEaseTime;
            }
        }

        return result;
    }

    string mLastPlayName = "";

    public void Play(string _name)
    {
        if (!string.IsNullOrEmpty(mLastPlayName))
        {
            Stop(mLastPlayName);
        }
        mLastPlayName = _name;

        List<UAnimBase> items = mDicAnim[_name];
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Play();
        }
    }

    public void Stop(string _name)
    {
        List<UAnimBase> items = mDicAnim[_name];
        for (int i = 0; i < items.Count; i++)
        {
            // Stop only kills tweens, so values stay wherever they had reached.
            items[i].Stop();
        }
    }

    public float GetLength(string _name)
    {
        return mDicAnimLength[_name];
    }

}
