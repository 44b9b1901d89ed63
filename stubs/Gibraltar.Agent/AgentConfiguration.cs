// Stand-in for the Loupe agent's settings, only held.
using System;

namespace Gibraltar.Agent.Configuration
{
    public sealed class AgentConfiguration
    {
        public PublisherConfiguration Publisher { get; } = new();
        public ServerConfiguration Server { get; } = new();
        public ListenerConfiguration Listener { get; } = new();
    }

    public sealed class PublisherConfiguration
    {
        public string ProductName { get; set; }
        public string ApplicationName { get; set; }
        public Version ApplicationVersion { get; set; }
    }

    public sealed class ServerConfiguration
    {
        public string CustomerName { get; set; }
        public bool AutoSendSessions { get; set; }
        public bool SendAllApplications { get; set; }
        public bool UseGibraltarService { get; set; }
    }

    public sealed class ListenerConfiguration
    {
        public bool EnableConsole { get; set; }
    }
}
