/*
 * Declares string-keyed publish/subscribe messaging where callbacks receive the service itself;
 * untyped and TArgs-typed overloads exist for subscribing, sending and unsubscribing.
 */
using System;

namespace TeamReporter.App.Shared.Services.MessagingService
{
    public interface IMessagingService
    {
        void Subscribe(string message, Action<IMessagingService> callback);

        void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback);

        void SendMessage(string message);

        void SendMessage<TArgs>(string message, TArgs args);

        void Unsubscribe(string message);

        void Unsubscribe<TArgs>(string message);
    }
}
