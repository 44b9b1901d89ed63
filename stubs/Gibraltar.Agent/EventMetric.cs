// Stand-in for the Loupe agent's metrics: one line on standard output a sample.
using System;
using System.Linq;
using System.Reflection;

namespace Gibraltar.Agent.Metrics
{
    public enum SummaryFunction
    {
        Count,
        Average
    }

    public sealed class EventMetricAttribute(string metricsSystem, string categoryName, string counterName) : Attribute
    {
        public string Name { get; } = $"{metricsSystem}/{categoryName}/{counterName}";
    }

    /// <summary>
    /// This stub drops summaryFunction and unitCaption, unlike Loupe, which keeps them to define
    /// how the value column is summarized and labelled.
    /// </summary>
    public sealed class EventMetricValueAttribute(string name, SummaryFunction summaryFunction, string unitCaption) : Attribute
    {
        public string Name { get; } = name;
        public string Caption { get; set; }
    }

    public sealed class EventMetricInstanceNameAttribute : Attribute
    {
    }

    public static class EventMetric
    {
        public static void Write(object metricData)
        {
            var properties = metricData.GetType().GetProperties();
            var instance = properties.FirstOrDefault(p => p.IsDefined(typeof(EventMetricInstanceNameAttribute)))?.GetValue(metricData);
            var values = properties.Where(p => p.IsDefined(typeof(EventMetricValueAttribute))).Select(p => $"{p.GetCustomAttribute<EventMetricValueAttribute>().Name}={(p.GetValue(metricData) switch { Exception e => e.Message, var value => value })}");
            Console.WriteLine($"Loupe metric {metricData.GetType().GetCustomAttribute<EventMetricAttribute>().Name} [{instance}] {string.Join("; ", values)}");
        }
    }
}
