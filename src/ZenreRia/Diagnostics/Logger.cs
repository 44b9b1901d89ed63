/*
 * Sends each message to every registered messenger, in the order they were added, through one
 * static list shared by the whole process. A messenger is initialized as it is added, before it
 * can receive messages. Messages written before any messenger is added go nowhere, and Logger
 * itself never calls Terminate.
 */
using System;
using System.Collections.Generic;

namespace Privobex.Diagnostics
{
    public enum MessageLevel
    {
        Error,
        Warning,
        Information,
        Debug
    }

    public interface IMessage
    {
        MessageLevel Level { get; }
        string Category { get; }
        string Message { get; }
        string Details { get; }
    }

    public interface IDetailedMessage : IMessage
    {
        Exception Exception { get; }
    }

    public sealed record LogMessage(MessageLevel Level, string Category, string Message, string Details = null, Exception Exception = null) : IDetailedMessage;

    public interface IMessenger
    {
        void Initialize();
        void Message(IMessage message);
        void Terminate();
    }

    public static class Logger
    {
        private static readonly List<IMessenger> Messengers = [];

        public static void AddMessenger(IMessenger messenger)
        {
            // If Initialize throws, the messenger is not added to the list.
            messenger.Initialize();
            Messengers.Add(messenger);
        }

        public static void Write(IMessage message)
        {
            foreach (var messenger in Messengers)
            {
                messenger.Message(message);
            }
        }
    }
}
