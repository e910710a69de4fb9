/*
 * Base for configuration elements. Equals, GetHashCode and ToString are routed to
 * ConfigurationHelper, so they compare and print the values of the properties on the element's
 * config interfaces.
 */
#region using
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace LanviFen.Client.Config.Element
{
	public abstract class BaseElement : ConfigurationElement
	{
		public override Boolean Equals(Object obj)
		{
			return ConfigurationHelper.AreEqual(this, obj);
		}

		public override Int32 GetHashCode()
		{
			return ConfigurationHelper.GetHashCode(this);
		}

		public override String ToString()
		{
			return ConfigurationHelper.ToString(this);
		}
	}
}
