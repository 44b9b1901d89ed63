// Stand-in for the Loupe agent's Log: one line on standard output an event.
using System;
using Gibraltar.Agent.Configuration;

namespace Gibraltar.Agent
{
    public enum LogMessageSeverity
    {
        Error,
        Warning,
        Information,
        Verbose
    }

    public enum LogWriteMode
    {
        Queued
    }

    public static class Log
    {
        public static void StartSession(AgentConfiguration configuration)
        {
            var publisher = configuration.Publisher;
            Console.WriteLine($"Loupe session started: {publisher.ProductName} {publisher.ApplicationName} {publisher.ApplicationVersion}");
        }

        public static void EndSession()
        {
            Console.WriteLine("Loupe session ended");
        }

        /// <summary>
        /// This stub ignores skipFrames, writeMode and detailsXml, whereas Loupe uses them for the
        /// caller frame, queuing and XML details.
        /// </summary>
        public static void Write(LogMessageSeverity severity, string logSystem, int skipFrames, Exception exception, LogWriteMode writeMode, string detailsXml, string category, string caption, string description)
        {
            Console.WriteLine($"Loupe log {severity} {logSystem} {category}: {caption} | {description} | {exception?.Message}");
        }
    }
}
