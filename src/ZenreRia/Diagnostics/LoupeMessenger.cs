/*
 * Forwards application log messages to Loupe as an IMessenger that Loupe.Enable adds to the
 * Logger.
 */
using Gibraltar.Agent;

namespace Privobex.Diagnostics
{
    internal sealed class LoupeMessenger : IMessenger
    {
        public LoupeMessenger(string productName)
        {
            this.ProductName = productName;
        }

        public string ProductName { get; }

        public void Initialize()
        {
        }
        public void Message(IMessage message)
        {
            // Messages that arrive before Enable or after Shutdown are dropped.
            if (Loupe.Enabled)
            {
                // Only an IDetailedMessage carries an exception; for any other message the
                // exception passed is null.
                var detailed = message as IDetailedMessage;

                Log.Write(
                    message.Level.ToLogMessageSeverity(),
                    this.ProductName,
                    0,
                    detailed?.Exception,
                    LogWriteMode.Queued,
                    null,
                    message.Category,
                    message.Message,
                    message.Details
                );
            }
        }
        public void Terminate()
        {
        }
    }
}
