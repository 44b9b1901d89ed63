/*
 * Turns each database call statistic into a Loupe event metric sample: RecordDatabaseCall wraps a
 * DbQueryStatistic in a DbEventMetric and writes it, and the attributes on that class define the
 * metric and how each of its values is summarised.
 */
using System;
using Gibraltar.Agent.Metrics;

namespace Privobex.Data
{
    internal static class LoupeDatabase
    {
        /// <summary>
        /// Unlike the task metric, this does not check Loupe.Enabled; Loupe.Enable hooks it up as
        /// the DatabaseContext query-statistics callback.
        /// </summary>
        public static void RecordDatabaseCall(DbQueryStatistic query)
        {
            EventMetric.Write(new DbEventMetric(query));
        }

        [EventMetric("Privobex", "Database", "Stored Procedure Call")]
        private sealed class DbEventMetric
        {
            public DbEventMetric(DbQueryStatistic query)
            {
                this.Name = query.StoredProcedure;
                this.StartTime = query.StartTime;
                this.Duration = query.Duration;
                this.RowCount = query.RowCount;
                this.Error = query.Error;
            }

            [EventMetricValue("Name", SummaryFunction.Count, null)]
            public string Name { get; }
            [EventMetricValue("StartTime", SummaryFunction.Count, null, Caption = "Start Time")]
            public DateTimeOffset StartTime { get; }
            /// <summary>
            /// Derived rather than copied: a 10:00:00 start with a 250 ms Duration gives
            /// 10:00:00.250.
            /// </summary>
            [EventMetricValue("EndTime", SummaryFunction.Count, null, Caption = "End Time")]
            public DateTimeOffset EndTime => this.StartTime + this.Duration;
            [EventMetricValue("Duration", SummaryFunction.Average, "ms")]
            public TimeSpan Duration { get; }
            [EventMetricValue("RowCount", SummaryFunction.Average, null, Caption = "Row Count")]
            public int RowCount { get; }
            [EventMetricValue("Error", SummaryFunction.Count, null)]
            public Exception Error { get; }
        }
    }
}
