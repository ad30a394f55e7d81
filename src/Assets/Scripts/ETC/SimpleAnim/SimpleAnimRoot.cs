/*
 * Maps each direct child by name to its GameObject and to a length from
 * SimpleAnim.CalAnimationTime. Play restarts a child by switching it off and on, which reruns its
 * components' OnEnable. FindAnims builds the maps once, on Awake or on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SimpleAnimRoot : MonoBehaviour
{
    Dictionary<string, GameObject> mDicAnim;
    Dictionary<string, float> mDicAnimLength;

    void Awake()
    {
        FindAnims();
    }

    void FindAnims()
    {
        if (mDicAnim == null)
        {
            mDicAnim = new Dictionary<string, GameObject>();
            mDicAnimLength = new Dictionary<string, float>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                // Two children with the same name make Add throw.
                mDicAnim.Add(child.name, child.gameObject);

                mDicAnimLength.Add(child.name, SimpleAnim.CalAnimationTime(child.gameObject));
            }
        }
    }

    public void Play(string _name)
    {
        FindAnims();
        mDicAnim[_name].SetActive(false);
        mDicAnim[_name].SetActive(true);
    }

    public float GetLength(string _name)
    {
        FindAnims();
        return mDicAnimLength[_name];
    }



}
