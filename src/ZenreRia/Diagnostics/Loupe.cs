/*
 * Starts a Loupe session and connects the database statistics and the logger to it; Enabled gates
 * the messenger and the task metrics, and Shutdown ends the session.
 */
using System;
using Gibraltar.Agent;
using Gibraltar.Agent.Configuration;
using Privobex.Data;

namespace Privobex.Diagnostics
{
    public static class Loupe
    {
        public static bool Enabled { get; private set; }

        public static void Enable(string product, string application, Version version)
        {
            var configuration = new AgentConfiguration
            {
                Publisher =
                {
                    ProductName = product,
                    ApplicationName = application,
                    ApplicationVersion = version
                },
                Server =
                {
                    CustomerName = "Privobex",
                    AutoSendSessions = true,
                    SendAllApplications = true,
                    UseGibraltarService = true
                },
                Listener =
                {
                    EnableConsole = false
                }
            };

            // The session is opened before the callback and messenger are attached, so they have a
            // session to write into.
            Log.StartSession(configuration);

            DatabaseContext.SetQueryStatisticsCallback(LoupeDatabase.RecordDatabaseCall);
            Logger.AddMessenger(new LoupeMessenger(product));

            // Set last, after the session is open and both hooks are attached.
            Enabled = true;
        }

        public static void Shutdown()
        {
            if (Enabled)
            {
                // Cleared before EndSession so the messenger stops calling Log.Write first; a
                // second Shutdown, or one without Enable, does nothing.
                Enabled = false;
                Log.EndSession();
            }
        }
    }
}
