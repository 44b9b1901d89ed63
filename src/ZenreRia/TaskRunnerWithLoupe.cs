/*
 * Base for task runners that report each completed run to Loupe as an event metric through the
 * RunComplete override of TaskRunner.
 */
using System;
using Gibraltar.Agent.Metrics;

namespace Privobex
{
    public abstract class TaskRunnerWithLoupe : TaskRunner
    {
        protected TaskRunnerWithLoupe()
        {
        }

        protected override void RunComplete(DateTimeOffset startTime, TimeSpan duration)
        {
            // With Loupe disabled the run is not recorded at all.
            if (Privobex.Diagnostics.Loupe.Enabled)
            {
                // DisplayName becomes the TaskRunner value, which is also the metric's instance
                // name, so samples are grouped per runner name.
                EventMetric.Write(new TaskEventMetric(DisplayName, startTime, duration));
            }
        }

        [EventMetric("Privobex", "Tasks", "Execution")]
        private sealed class TaskEventMetric
        {
            public TaskEventMetric(string name, DateTimeOffset startTime, TimeSpan duration)
            {
                this.TaskRunner = name;
                this.StartTime = startTime;
                this.Duration = duration;
            }

            [EventMetricValue("TaskRunner", SummaryFunction.Count, null, Caption = "Task Runner")]
            [EventMetricInstanceName]
            public string TaskRunner { get; }
            [EventMetricValue("StartTime", SummaryFunction.Count, null, Caption = "Start Time")]
            public DateTimeOffset StartTime { get; }
            /// <summary>
            /// Summarised as an average and shown in milliseconds.
            /// </summary>
            [EventMetricValue("Duration", SummaryFunction.Average, "ms")]
            public TimeSpan Duration { get; }
        }
    }
}
