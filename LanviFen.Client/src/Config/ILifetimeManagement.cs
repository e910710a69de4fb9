/*
 * Key lifetime settings: per-thread use and the requested lifetime span.
 */
#region Using Directives

using System;

#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface ILifetimeManagement
    {
        bool PerThread { get; }
        TimeSpan RequestedLifetime { get; }
    }
}
