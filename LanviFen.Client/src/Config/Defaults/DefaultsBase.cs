using System;
using System.Configuration;
using LanviFen.Client.Config.Element;

namespace LanviFen.Client.Config.Defaults
{
	/// <summary>
	/// Represents the base class for all Default value objects.
	/// </summary>
	public abstract class DefaultsBase
	{
		#region Overriden System.Object members

		/// <summary>
		/// Returns a boolean value that indicates whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj">The Object to compare with the current Object. </param>
		/// <returns><b>true</b> if the specified Object is equal to the current Object; otherwise, <b>false</b>.</returns>
		public override bool Equals(object obj)
		{
			// Defaults objects compare, hash and print the same way configuration sections do,
			// through ConfigurationHelper.
			return ConfigurationHelper.AreEqual(this, obj);
		}

		/// <summary>
		/// Serves as a hash function for the ConfigurationElement, suitable for use in hashing algorithms and 
		/// data structures like a hash table. 
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			return ConfigurationHelper.GetHashCode(this);
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		public override string ToString()
		{
			return ConfigurationHelper.ToString(this);
		}

		#endregion
	}
}
