// Part of the stand-in for the LanviFen care-provider services: the session keys registered
// through XKMS2, with their validity, kept for the later sync and async calls: in memory and
// in a small file (lanvifenserver.keys in the temp folder), so a restart of the service keeps
// them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace LanviFenServer
{
	public class SessionKey
	{
		public DateTime NotBefore;
		public DateTime NotOnOrAfter;
	}

	public static class SessionKeys
	{
		static readonly object sync = new object();
		static readonly Dictionary<string, SessionKey> keys = new Dictionary<string, SessionKey>();
		static readonly string file = Path.Combine(Path.GetTempPath(), "lanvifenserver.keys");

		static string Name(RSA key)
		{
			RSAParameters p = key.ExportParameters(false);
			return Convert.ToBase64String(p.Modulus) + "/" + Convert.ToBase64String(p.Exponent);
		}

		public static void Register(RSA key, DateTime notBefore, DateTime notOnOrAfter)
		{
			string name = Name(key);
			SessionKey entry = new SessionKey { NotBefore = notBefore.ToUniversalTime(), NotOnOrAfter = notOnOrAfter.ToUniversalTime() };
			lock (sync)
			{
				keys[name] = entry;
				File.AppendAllText(file, name + " " + entry.NotBefore.Ticks + " " + entry.NotOnOrAfter.Ticks + "\n");
			}
		}

		/// <summary>The registration of the key when it is valid now, else null.</summary>
		public static SessionKey Valid(RSA key)
		{
			string name = Name(key);
			SessionKey found;
			lock (sync)
			{
				if (!keys.TryGetValue(name, out found) && File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string[] f = line.Split(' ');
						if (f.Length == 3)
							keys[f[0]] = new SessionKey
							{
								NotBefore = new DateTime(long.Parse(f[1], CultureInfo.InvariantCulture), DateTimeKind.Utc),
								NotOnOrAfter = new DateTime(long.Parse(f[2], CultureInfo.InvariantCulture), DateTimeKind.Utc)
							};
					}
					keys.TryGetValue(name, out found);
				}
			}
			if (found == null)
				return null;
			DateTime now = DateTime.UtcNow;
			return now >= found.NotBefore && now < found.NotOnOrAfter ? found : null;
		}
	}
}
