using System;
using UnityEngine;

public class MessageEventSystem : MonoBehaviour
{
    public static MessageEventSystem Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Raises a message to the game, then hands it back to the caller's callback.
    /// </summary>
    public void Notify(EventMessageType messageType, Action<object> callback)
    {
        Debug.Log("Message: " + messageType);
        callback?.Invoke(messageType);
    }
}
