/*
 * Shared names: the trace source and the configuration section group.
 */
namespace LanviFen.Client.Plugin
{
    public static class Constants
    {
        public const string TraceSourceName = "LanviFen.Client";
        public const string ConfigSectionGroup = "lanviFen.client";
    }
}
