using UnityEngine;
using System.Collections.Generic;

// PAnimRoot 의 짝: 자식 이름마다 그 자식. 그 아래의 XAnim 은 켜질 때 재생되므로 Play 는 그 자식을 다시 켭니다.
public class XAnimRoot : MonoBehaviour
{
    private Dictionary<string, GameObject> mDicGameObject;

    public void Initlize()
    {
        mDicGameObject = new Dictionary<string, GameObject>();

        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            mDicGameObject.Add(child.name, child.gameObject);
        }
    }

    public void Play(string _name)
    {
        var go = mDicGameObject[_name];
        go.SetActive(false);
        go.SetActive(true);
    }
}
