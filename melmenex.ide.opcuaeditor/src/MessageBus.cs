/*
 * Static relay: SendMessage hands its message and data to every subscribed MessageReceived
 * handler, and does nothing when none is subscribed.
 */
using System;

namespace melmenex.ide.opcuaeditor
{
    public static class MessageBus
    {
        public static event Action<object, object> MessageReceived;

        public static void SendMessage(object message, object data)
        {
            MessageReceived?.Invoke(message, data);
        }
    }
}
