/*
 * Maps the perThread flag and requestedLifetime span of a configuration element onto the
 * ILifetimeManagement interface.
 */
using System;
using System.Configuration;

namespace LanviFen.Client.Config.Element
{
  public class LifetimeManagementElement : BaseElement, ILifetimeManagement
  {
    [ConfigurationProperty("perThread", DefaultValue = false)]
    public bool PerThread
    {
      get { return (bool)this["perThread"]; }
      set { this["perThread"] = value; }
    }

    /// <summary>
    /// When the attribute is absent the lifetime is twelve hours; the validator rejects zero or
    /// negative spans.
    /// </summary>
    [ConfigurationProperty("requestedLifetime", DefaultValue = "12:00")]
    [PositiveTimeSpanValidator]
    public TimeSpan RequestedLifetime
    {
      get { return (TimeSpan)this["requestedLifetime"]; }
      set { this["requestedLifetime"] = value; }
    }
  }
}
