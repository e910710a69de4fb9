// Stand-in for the eID reader SDK (namespace be.belgium.eid) that pm_eid calls: the reader set,
// the reader with its card, and the card's identity. The card in the reader is the test card made
// by the setup script: its identity is read from $HOME/.testcard/identity.txt (key=value lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace be.belgium.eid
{
	public class BEID_ReaderSet
	{
		static BEID_ReaderSet current;

		public static void initSDK()
		{
			current = new BEID_ReaderSet();
		}

		public static void releaseSDK()
		{
			current = null;
		}

		public static BEID_ReaderSet instance()
		{
			if (current == null) throw new InvalidOperationException("initSDK was not called");
			return current;
		}

		// The first reader; its card is the test card when its files are there.
		public BEID_ReaderContext getReader()
		{
			string home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return new BEID_ReaderContext(Path.Combine(Path.Combine(home, ".testcard"), "identity.txt"));
		}
	}

	public class BEID_ReaderContext
	{
		readonly string identityFile;

		internal BEID_ReaderContext(string identityFile)
		{
			this.identityFile = identityFile;
		}

		public BEID_EIDCard getEIDCard()
		{
			if (!File.Exists(identityFile)) throw new InvalidOperationException("no card in the reader (" + identityFile + ")");
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(identityFile, Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) fields[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return new BEID_EIDCard(new BEID_EId(fields));
		}
	}

	public class BEID_EIDCard
	{
		readonly BEID_EId id;

		internal BEID_EIDCard(BEID_EId id)
		{
			this.id = id;
		}

		public BEID_EId getID()
		{
			return id;
		}
	}

	public class BEID_EId
	{
		readonly Dictionary<string, string> fields;

		internal BEID_EId(Dictionary<string, string> fields)
		{
			this.fields = fields;
		}

		string Field(string key)
		{
			string value;
			return fields.TryGetValue(key, out value) ? value : null;
		}

		public string getSurname() { return Field("surname"); }
		public string getFirstName() { return Field("firstName"); }
		public string getNationalNumber() { return Field("nationalNumber"); }
		public string getGender() { return Field("gender"); }
		public string getStreet() { return Field("street"); }
		public string getZipCode() { return Field("zipCode"); }
		public string getMunicipality() { return Field("municipality"); }

		// The card holds the birth date as text, day, month and year with two spaces before the
		// year ("12 MAR  1980"); the test card's file gives it as YYYYMMDD.
		public string getDateOfBirth()
		{
			string value = Field("dateOfBirth");
			DateTime date;
			if (value == null || !DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) return value;
			return date.ToString("dd MMM", CultureInfo.InvariantCulture).ToUpperInvariant() + "  " + date.ToString("yyyy", CultureInfo.InvariantCulture);
		}
	}
}
