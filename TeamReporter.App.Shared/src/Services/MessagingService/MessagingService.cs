/*
 * Routes named messages to callbacks held in one dictionary guarded by a lock and keyed by message
 * name and argument type, where subscriptions without arguments use a null type. Subscribe appends
 * to the list for its key, SendMessage calls a copy of that list on the sending thread, and
 * Unsubscribe drops the whole list. A send with TArgs reaches only callbacks subscribed with
 * exactly that TArgs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TeamReporter.App.Shared.Services.MessagingService
{
    /// <summary>
    /// App-wide messages by name. A message sent with arguments reaches only the callbacks
    /// subscribed with the same argument type.
    /// </summary>
    public class MessagingService : IMessagingService
    {
        public static IMessagingService Instance { get; } = new MessagingService();

        private readonly object sync = new object();

        /// <summary>
        /// Subscribe&lt;int&gt;("Tick") and Subscribe("Tick") land under ("Tick", Int32) and
        /// ("Tick", null), so SendMessage("Tick") reaches only the second.
        /// </summary>
        private readonly Dictionary<(string Message, Type ArgsType), List<Delegate>> subscriptions =
            new Dictionary<(string Message, Type ArgsType), List<Delegate>>();

        public void Subscribe(string message, Action<IMessagingService> callback)
        {
            Add(message, null, callback);
        }

        public void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback)
        {
            Add(message, typeof(TArgs), callback);
        }

        public void SendMessage(string message)
        {
            // The cast holds because only Subscribe without arguments stores delegates under a
            // null type.
            foreach (var callback in Get(message, null).Cast<Action<IMessagingService>>())
                callback(this);
        }

        public void SendMessage<TArgs>(string message, TArgs args)
        {
            foreach (var callback in Get(message, typeof(TArgs)).Cast<Action<IMessagingService, TArgs>>())
                callback(this, args);
        }

        /// <summary>
        /// Removes every callback for the key at once, not a single one.
        /// </summary>
        public void Unsubscribe(string message)
        {
            Remove(message, null);
        }

        public void Unsubscribe<TArgs>(string message)
        {
            Remove(message, typeof(TArgs));
        }

        private void Add(string message, Type argsType, Delegate callback)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));

            lock (sync)
            {
                // The list is made on the first subscription; adding the same callback twice makes
                // it run twice per message.
                if (!subscriptions.TryGetValue((message, argsType), out var callbacks))
                    subscriptions[(message, argsType)] = callbacks = new List<Delegate>();

                callbacks.Add(callback);
            }
        }

        // A copy is handed out, so a callback may subscribe or unsubscribe while the message runs.
        private List<Delegate> Get(string message, Type argsType)
        {
            lock (sync)
            {
                return subscriptions.TryGetValue((message, argsType), out var callbacks)
                    ? callbacks.ToList()
                    : new List<Delegate>();
            }
        }

        private void Remove(string message, Type argsType)
        {
            lock (sync)
            {
                // Removing a key that was never subscribed does nothing.
                subscriptions.Remove((message, argsType));
            }
        }
    }
}
