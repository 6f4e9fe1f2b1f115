using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StarSharp.Messages
{
    public interface IMessage
    {
        object Sender { get; }
        string Type { get; }
        object Data { get; }
    }

    public delegate void MessageHandler(IMessage rMessage);

    public class Message : IMessage
    {
        public object Sender { get; set; }
        public string Type { get; set; }
        public object Data { get; set; }
    }

    public static class MessageDispatcher
    {
        private static readonly Dictionary<string, List<MessageHandler>> _listeners = new Dictionary<string, List<MessageHandler>>();

        /// <summary>
        /// Adds a listener for messages of a type. Every listener hears each message as it is delivered.
        /// </summary>
        public static void AddListener(string rMessageType, MessageHandler rHandler, bool rImmediate)
        {
            if (!_listeners.ContainsKey(rMessageType))
            {
                _listeners[rMessageType] = new List<MessageHandler>();
            }
            _listeners[rMessageType].Add(rHandler);
        }

        /// <summary>
        /// Delivers the message to each listener of its type: at once for a delay of 0, else after
        /// delay seconds, through a coroutine that outlives scene loads.
        /// </summary>
        public static void SendMessage(object rSender, string rType, object rData, float rDelay)
        {
            var message = new Message { Sender = rSender, Type = rType, Data = rData };
            if (rDelay > 0)
            {
                I2.CoroutineManager.Start(SendLater(message, rDelay));
            }
            else
            {
                Send(message);
            }
        }

        private static IEnumerator SendLater(IMessage rMessage, float rDelay)
        {
            yield return new WaitForSeconds(rDelay);
            Send(rMessage);
        }

        private static void Send(IMessage rMessage)
        {
            if (_listeners.ContainsKey(rMessage.Type))
            {
                foreach (var handler in _listeners[rMessage.Type].ToArray())
                {
                    handler(rMessage);
                }
            }
        }
    }
}
