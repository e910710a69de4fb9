/*
 * Gives configuration objects value equality, hash codes and readable text, and checks that a
 * loaded IRoot tree is complete. AreEqual, GetHashCode and ToString all work the same way:
 * ExtractConfigInterface finds the interfaces that are declared in this helper's namespace, and
 * the code then reads, through reflection, every property those interfaces declare. When an object
 * has no such interfaces, GetHashCode and ToString fall back to the object's own methods, and
 * AreEqual is true only for the same reference. Validate walks the tree from the root down and
 * throws a ConfigurationErrorsException that names the first missing or invalid path.
 */
#region using
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Text;
using LanviFen.Properties;
#endregion

namespace LanviFen.Client.Config
{
	public static class ConfigurationHelper
	{
		/// <summary>
		/// The match is exact string equality on the namespace, so interfaces in sub-namespaces
		/// such as LanviFen.Client.Config.Defaults are not picked up. GetInterfaces also returns
		/// interfaces that are inherited. A null argument throws at GetType.
		/// </summary>
		private static List<Type> ExtractConfigInterface(Object configObject)
		{
			List<Type> configInterfaces = new List<Type>();
			Type[] interfaces = configObject.GetType().GetInterfaces();
			foreach (Type interfaceType in interfaces) {
				if (interfaceType.Namespace == typeof(ConfigurationHelper).Namespace) {
					configInterfaces.Add(interfaceType);
				}
			}

			return configInterfaces;
		}

		/// <summary>
		/// The concrete types may differ. Two objects are equal when they implement the same set of
		/// config interfaces and every property on those interfaces holds Object.Equals values.
		/// </summary>
		public static Boolean AreEqual(Object value1, Object value2)
		{
			if (object.ReferenceEquals(value1, value2)) {
				return true;
			}
			if (value1 == null || value2 == null) {
				return false;
			}

			List<Type> configInterfaces1 = ExtractConfigInterface(value1);
			List<Type> configInterfaces2 = ExtractConfigInterface(value2);
			// The count check together with the containment loop below proves the two interface
			// sets are the same. An object with no config interfaces is never equal to a different
			// instance.
			if (configInterfaces1.Count == 0 || configInterfaces1.Count != configInterfaces2.Count) {
				return false;
			}
			foreach (Type configInterfaceType in configInterfaces2) {
				if (!configInterfaces1.Contains(configInterfaceType)) {
					return false;
				}
			}

			Boolean isEqual = true;
			foreach (Type configInterfaceType in configInterfaces1) {
				PropertyInfo[] properties = configInterfaceType.GetProperties();
				foreach (PropertyInfo property in properties) {
					Object propertyValue1 = property.GetValue(value1, null);
					Object propertyValue2 = property.GetValue(value2, null);

					// After the first mismatch, each remaining property getter still runs. Only
					// the Equals call is skipped.
					isEqual = isEqual && Object.Equals(propertyValue1, propertyValue2);
				}
			}
			return isEqual;
		}

		/// <summary>
		/// The hash is the XOR of the hashes of the non-null property values, so objects that
		/// AreEqual calls equal get equal hashes. For example, Int32 values 3 and 5 give 3 ^ 5 = 6.
		/// A null value contributes nothing.
		/// </summary>
		public static Int32 GetHashCode(Object value)
		{
			List<Type> configInterfaces = ExtractConfigInterface(value);
			if (configInterfaces.Count == 0) {
				return value.GetHashCode();
			}

			Int32 hashCode = 0;
			foreach (Type configInterfaceType in configInterfaces) {
				PropertyInfo[] properties = configInterfaceType.GetProperties();
				foreach (PropertyInfo property in properties) {
					Object propertyValue = property.GetValue(value, null);
					if (propertyValue != null) {
						hashCode ^= propertyValue.GetHashCode();
					}
				}
			}
			return hashCode;

		}

		/// <summary>
		/// Example: StoreName "My" with a null Thumbprint gives [StoreName="My"], [Thumbprint=""].
		/// AppendFormat writes a null argument as empty text.
		/// </summary>
		public static String ToString(Object value)
		{
			List<Type> configInterfaces = ExtractConfigInterface(value);
			if (configInterfaces.Count == 0) {
				return value.ToString();
			}

			StringBuilder buffer = new StringBuilder();
			foreach (Type configInterfaceType in configInterfaces) {
				PropertyInfo[] properties = configInterfaceType.GetProperties();
				foreach (PropertyInfo property in properties) {
					if (buffer.Length > 0) {
						buffer.Append(", ");
					}
					Object propertyValue = property.GetValue(value, null);
					buffer.AppendFormat("[{0}=\"{1}\"]", property.Name, propertyValue);
				}
			}
			return buffer.ToString();
		}

		/// <summary>
		/// The checks run parent before child because each later check dereferences the objects the
		/// earlier ones proved non-null. Only the first failure is reported.
		/// </summary>
		public static void Validate(IRoot config)
		{
			if (config == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'<root>'"));
			}

			#region XKMS2
			if (config.Xkms2Client == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client'"));
			}

			// Authentication
			if (config.Xkms2Client.Authentication == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"xkms2Client/authentication"));
			}
			if (config.Xkms2Client.Authentication.Signature == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/authentication/signature'"));
			}
			// The certificate label is required only when FixForOldEid is set.
			if (config.Xkms2Client.Authentication.Signature.FixForOldEid && String.IsNullOrEmpty(config.Xkms2Client.Authentication.Signature.LabelOfCertificateOnEid)) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/authentication/signature/labelOfCertificateOnEid'"));
			}

			if (config.Xkms2Client.Authentication.X509 == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/authentication/x509'"));
			}
			if (String.IsNullOrEmpty(config.Xkms2Client.Authentication.X509.StoreName)) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/authentication/x509/storeName'"));
			}
			// A subject name or a thumbprint is enough; both may also be given.
			if (string.IsNullOrEmpty(config.Xkms2Client.Authentication.X509.SubjectName) && string.IsNullOrEmpty(config.Xkms2Client.Authentication.X509.Thumbprint)) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/authentication/x509/subjectName' or 'xkms2Client/authentication/x509/thumbprint'"));
			}

			// ProofOfPossession
			if (config.Xkms2Client.ProofOfPossession == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/proofOfPossession'"));
			}
			if (config.Xkms2Client.ProofOfPossession.Signature == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/proofOfPossession/signature'"));
			}

			// Endpoint
			if (config.Xkms2Client.Xkms2Endpoint == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/xkms2Endpoint'"));
			}
			if (config.Xkms2Client.Xkms2Endpoint.Address == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'xkms2Client/xkms2Endpoint/address'"));
			}
			#endregion

			#region Session Key Pair
			if (config.SessionKeyPair == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'sessionKeyPair'"));
			}

			// Factory
			if (config.SessionKeyPair.Factory == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'sessionKeyPair/factory'"));
			}
			if (String.IsNullOrEmpty(config.SessionKeyPair.Factory.FactoryType)) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'sessionKeyPair/factory/type'"));
			}

			// LifetimeManager
			if (config.SessionKeyPair.LifetimeManager == null) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'sessionKeyPair/lifetimeManager'"));
			}
			// Anything under one minute is rejected. For example, 30 seconds is 0.5 TotalMinutes
			// and fails, and TimeSpan.Zero also fails.
			if (config.SessionKeyPair.LifetimeManager.RequestedLifetime.TotalMinutes < 1) {
				throw new ConfigurationErrorsException(String.Format(CultureInfo.CurrentCulture, Resources.ConfigInvalid, @"'sessionKeyPair/lifetimeManager/requestedLifetime'"));
			}
			#endregion
		}
	}
}
