/*
 * Checks, through the console text that the stub agent writes, that Loupe.Enable starts one
 * session and records log messages, task runs and stored-procedure calls. It also checks that
 * Loupe.Shutdown ends the session once and stops further recording. xUnit creates a fresh instance
 * for each test, so the constructor redirects output and enables Loupe before each test body.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using MySqlConnector;
using Privobex.Data;
using Privobex.Diagnostics;
using Xunit;

namespace Privobex.Tests
{
    public sealed class LoupeTests
    {
        private readonly StringWriter output = new();

        public LoupeTests()
        {
            Console.SetOut(this.output);
            Loupe.Enable("Privobex", "Tests", new Version(1, 2, 3));
        }

        /// <summary>
        /// Keeps only the captured lines that start with the prefix, with duplicate lines removed.
        /// </summary>
        private string[] Lines(string start) => this.output.ToString().Split('\n').Where(l => l.StartsWith(start)).Distinct().ToArray();

        [Fact]
        public void SessionStartsAndEndsOnce()
        {
            Loupe.Shutdown();
            Loupe.Shutdown();
            // After two Shutdown calls, the output must contain exactly one start line and one end
            // line.
            Assert.Equal("Loupe session started: Privobex Tests 1.2.3\nLoupe session ended\n", this.output.ToString());
        }

        [Fact]
        public void LogMessagesReachSessionUntilShutdown()
        {
            foreach (var level in Enum.GetValues<MessageLevel>())
            {
                Logger.Write(new LogMessage(level, "Disk", "Low", "5% free", new IOException("full")));
            }
            Loupe.Shutdown();
            Logger.Write(new LogMessage(MessageLevel.Error, "Disk", "Late"));
            // Debug is expected to become Verbose, the exception appears only as its message, and
            // the late Error must not appear.
            Assert.Equal(new[] { "Error", "Warning", "Information", "Verbose" }.Select(s => $"Loupe log {s} Privobex Disk: Low | 5% free | full"), this.Lines("Loupe log"));
        }

        [Fact]
        public void TaskRunsAreRecordedWhileEnabled()
        {
            new SleepTask().Run();
            Loupe.Shutdown();
            new SleepTask().Run();
            // Only the run before Shutdown may produce a sample, and the task's type name serves
            // as both its instance and its TaskRunner value.
            var sample = Assert.Single(this.Lines("Loupe metric Privobex/Tasks/Execution [SleepTask] TaskRunner=SleepTask; "));
            // Everything after "Duration=" must parse as a TimeSpan of at least the 50 ms sleep.
            Assert.True(TimeSpan.Parse(sample.Split("Duration=")[1]) >= TimeSpan.FromMilliseconds(50));
        }

        [Fact]
        public void StoredProcedureCallsAreRecorded()
        {
            // This test needs a reachable local MySQL server with this database and account.
            using var connection = new MySqlConnection("Server=localhost;Database=privobex;User ID=privobex;Password=privobex");
            connection.Open();
            new MySqlCommand("CREATE OR REPLACE PROCEDURE two_rows() SELECT 1 UNION SELECT 2", connection).ExecuteNonQuery();
            var context = new DatabaseContext(connection);
            Assert.Equal(2, context.ExecuteStoredProcedure("two_rows").Rows.Count);
            var error = Assert.Throws<MySqlException>(() => context.ExecuteStoredProcedure("missing"));
            var samples = this.Lines("Loupe metric Privobex/Database/");
            // Samples appear in call order, and a successful call leaves Error empty, so the line
            // ends right after "Error=".
            Assert.Matches("Name=two_rows;.*; RowCount=2; Error=$", samples[0]);
            Assert.Matches("Name=missing;.*; Error=" + error.Message, samples[1]);
        }

        private sealed class SleepTask : TaskRunnerWithLoupe
        {
            protected override void Execute() => Thread.Sleep(50);
        }
    }
}
