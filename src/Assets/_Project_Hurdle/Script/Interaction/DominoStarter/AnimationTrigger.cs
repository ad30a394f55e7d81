using System;
using UnityEngine;

// 애니메이션 이벤트(OnMessage("shoot") 등)를 받아 문자열로 넘겨줍니다.
public class AnimationTrigger : MonoBehaviour
{
    public event Action<string> onMessage;

    public void OnMessage(string _message)
    {
        if (onMessage != null)
        {
            onMessage(_message);
        }
    }
}
