/*
 * Maps the application's MessageLevel values onto Loupe's LogMessageSeverity for LoupeMessenger.
 */
using Gibraltar.Agent;

namespace Privobex.Diagnostics
{
    public static class Extensions
    {
        public static LogMessageSeverity ToLogMessageSeverity(this MessageLevel messageLevel)
        {
            switch (messageLevel)
            {
                case MessageLevel.Error:
                    return LogMessageSeverity.Error;
                case MessageLevel.Warning:
                    return LogMessageSeverity.Warning;
                case MessageLevel.Information:
                    return LogMessageSeverity.Information;
                // Debug has no Loupe severity of the same name, so it and any unlisted level both
                // fall to Verbose.
                case MessageLevel.Debug:
                    return LogMessageSeverity.Verbose;
                default:
                    return LogMessageSeverity.Verbose;
            }
        }
    }
}
