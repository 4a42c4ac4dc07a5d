using System;
using UnityEngine;

public class MessageEventSystem : MonoBehaviour
{
    public static MessageEventSystem Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Notify(EventMessageType messageType, Action<object> callback)
    {
    }
}
