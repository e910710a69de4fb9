/*
 * Runs pm_medicoadm and pm_eid on the window of the shared ProgramWindow fixture and checks what
 * they leave in the database, the files and the window's text. Each instance takes a random Base
 * and derives its Katz numbers from it, so every row it inserts or deletes lies in ranges that
 * belong to this run. The constructor makes sure the transaction is connected, clears those ranges
 * and inserts the sender's mycn_users row. Dispose clears the ranges again. Each test posts its
 * message through the fixture and pumps the window's messages until the answer comes back or the
 * time runs out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static HandlersTests;

// pm_medicoadm (1053) and pm_eid (1052) posted to the program's window as the calling program
// posts them, on rows of their own in the lanvifen database and the test card of ~/.testcard.
public class MedicoEidTests : IClassFixture<ProgramTests.ProgramWindow>, IDisposable
{
	readonly ProgramTests.ProgramWindow program;
	// mycn_users / mycn_msg keys Base..Base+9, katz numbers Katz..Katz+9, patients "H7" + Base + n.
	readonly int Base = 981000 + 10 * new Random().Next(0, 899);
	readonly int Katz;

	public MedicoEidTests(ProgramTests.ProgramWindow program)
	{
		this.program = program;
		// Base 981020 gives 700060. Runs are 30 apart here, so their ten-number Katz ranges never
		// overlap; the highest value, 726940, still has six digits.
		Katz = 700000 + (Base - 981000) * 3;
		// If the connection is down, pm_open (1026) is posted and the window's messages are pumped
		// until it connects or 20 seconds pass.
		if (!program.Sqlca.IsConnected) program.Post(1026, 0, () => program.Sqlca.IsConnected, 20);
		Assert.True(program.Sqlca.IsConnected);
		// Clears any leftover rows from an earlier run that drew the same Base, so the insert
		// below does not hit existing keys.
		Clean();
		Execute("insert into mycn_users (key_user, nihii_mycn, mand_mycn, org_mycn, orgtype_mycn, orgstype_mycn, mandtype_mycn, mandstype_mycn) values (?, ?, '', '', '', '', '', '')",
			Base, "7" + Base + "001");
	}

	public void Dispose()
	{
		Clean();
	}

	void Clean()
	{
		Execute("delete from mycn_msg where key_msg between ? and ?", Base, Base + 9);
		Execute("delete from mycn_users where key_user between ? and ?", Base, Base + 9);
		// kat_num is compared as text; every number in the range has six digits, so text order
		// matches numeric order.
		Execute("delete from katz where kat_num between ? and ?", Katz.ToString(), (Katz + 9).ToString());
		// Patients are "H7" + Base plus a suffix, for example "H7981020a".
		Execute("delete from patient where code_pat like ?", "H7" + Base + "%");
		Execute("delete from medecin where code_med = ?", "H7" + Base);
	}

	// A patient and its Katz assessment with no address of its own; the request names it in
	// the last 6 characters of requ_msg, its 7th character being the insurer code.
	void KatzRequest(int key, int katz, string patient)
	{
		Execute("insert into patient (code_pat, pat_sex, pat_home, pat_adrt, code_cpt, loc_libt) values (?, 'M', 'N', 'Rue Élysée-Haute 5', '1000', 'Bruxelles')", patient);
		Execute("insert into katz (kat_num, code_pat, code_med, kat_type, kat_pmat, code_org, kat_iagr, kat_res, kat_ref_mycn, kat_deb, kat_fin, kat_sc1, kat_sc2, kat_sc3, kat_sc4, kat_sc5, kat_sc6, kat_inc, kat_dem, kat_adrt, kat_padr, code_cpt, code_cp, loc_libt, loc_lib) "
			+ "values (?, ?, ?, 'A', '71010112345', '306', '12', 'T', 'REF1', '2026-01-01', '2026-12-31', 1, 2, 3, 4, 1, 2, 'O', 'N', null, 'Rue Élysée-Haute 5', null, '1000', null, 'Bruxelles')",
			katz.ToString(), patient, "H7" + Base);
		// For katz 700060, requ_msg becomes "KATZ..3700060".
		Execute("insert into mycn_msg (key_msg, key_user, type_msg, requ_msg) values (?, ?, 'MEDICO', ?)", key, Base, "KATZ..3" + katz);
	}

	[Fact]
	public void MedicoAdmSendsTheKatzFileOfTheRequestedAssessment()
	{
		Execute("insert into medecin (code_med, med_inami) values (?, '12345678901')", "H7" + Base);
		KatzRequest(Base, Katz, "H7" + Base + "a");

		// The text that message boxes wrote to stderr during the wait serves as the failure
		// message.
		string shown = program.Post(1053, Base, () => program.Answered(1053, Base), 90);
		Assert.True(program.Answered(1053, Base), shown);

		// the patient's address copied onto the assessment and saved
		object[] katz = Rows("select kat_adrt, code_cpt, loc_libt from katz where kat_num = ?", Katz.ToString()).Single();
		Assert.Equal(new object[] { "Rue Élysée-Haute 5", "1000", "Bruxelles" }, katz);
		// the row: the record's time stamp, then the audit number the service gave
		object[] msg = Rows("select refe_msg, stat_msg, resp_msg, numdoc_msg from mycn_msg where key_msg = ?", Base).Single();
		string z204 = (string)msg[0];
		Assert.Matches("^[0-9]{14}$", z204);
		Assert.Equal("OK", msg[1]);
		string audit = Encoding.UTF8.GetString((byte[])msg[2]);
		Assert.Matches("^[0-9]+$", audit);
		Assert.Equal(long.Parse(audit), Convert.ToInt64(msg[3]));
		string file = Path.Combine(program.Dir, "katz-" + Katz + ".txt");
		// The window's text joins Dir and the file name with a backslash, then shows the audit
		// number.
		Assert.Equal("ENVOI DOC MEDICO ADM " + program.Dir + "\\katz-" + Katz + ".txt : \r\nRESPONSE : " + audit + "\r\n", (string)program.W.mle_msg.Text);

		// the type 410000 record, written under Repertoire_Utilisateur
		string record = "410000" + "00" + "02" + "00" + "12" + "00" + "00" + "00" + z204 + "00" + new string('0', 14) + "00" + new string(' ', 15)
			+ "71010112345" + "000" + "306" + "000" + new string(' ', 13) + "000" + "M" + "000" + " " + z204 + "000" + "012" + "000"
			+ "T" + "000" + "01" + "000" + "REF1".PadRight(15) + "000" + " " + "000" + "20260101" + "000" + "20261231" + "000"
			+ "00" + "000" + "0" + "000" + "0" + "000" + "0" + "000" + "0" + "000" + "0" + "000"
			+ "123412" + "000" + "Y" + "000" + "0" + "000" + new string('0', 12) + "000" + "012345678901" + "000"
			+ "Domicile".PadRight(25) + "000" + "RUE ELYSEE HAUTE 5".PadRight(25) + "000" + "1000" + "000" + new string(' ', 573);
		// The file is read as ISO-8859-1, one byte per character. The street is expected
		// upper-cased, with its accents and hyphen turned into plain letters and a space, unlike
		// the stored "Rue Élysée-Haute 5".
		Assert.Equal(record + "\r\n", File.ReadAllText(file, Encoding.GetEncoding(28591)));
	}

	// No Katz row: the message box, nothing written, no answer.
	[Fact]
	public void MedicoAdmWithoutASingleKatzRowShowsItsMessageWithoutAnswer()
	{
		Execute("insert into mycn_msg (key_msg, key_user, type_msg, requ_msg) values (?, ?, 'MEDICO', ?)", Base + 1, Base, "KATZ..3" + (Katz + 1));

		// No answer is expected, so the wait is kept short and runs its full 3 seconds.
		string shown = program.Post(1053, Base + 1, () => program.Answered(1053, Base + 1), 3);
		Assert.Contains("Erreur: Erreur Retrieve Katz " + (Katz + 1), shown);
		Assert.False(program.Answered(1053, Base + 1));
		Assert.False(File.Exists(Path.Combine(program.Dir, "katz-" + (Katz + 1) + ".txt")));
		// The request row stays as it was inserted: stat_msg and refe_msg are still null.
		Assert.Equal(new object[] { null, null }, Rows("select stat_msg, refe_msg from mycn_msg where key_msg = ?", Base + 1).Single());
	}

	[Fact]
	public void EidWritesTheCardHoldersIdentity()
	{
		// Each line is split at its first '='. Lines without one are skipped, and a value may
		// itself contain '='.
		Dictionary<string, string> card = File.ReadAllLines(Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".testcard/identity.txt"))
			.Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		// The date is formatted as "dd MMM yyyy" and upper-cased, so 19710101 becomes "01 JAN
		// 1971".
		DateTime born = DateTime.ParseExact(card["dateOfBirth"], "yyyyMMdd", CultureInfo.InvariantCulture);
		string eid = Path.Combine(program.Dir, "eid.xml");
		// The file is written beforehand so the assertion can only pass if the handler rewrites
		// it.
		File.WriteAllText(eid, "an older card");

		// pm_eid needs no mycn_msg row; it is posted with lparam 0, and its answer carries 0.
		string shown = program.Post(1052, 0, () => program.Answered(1052, 0), 30);
		Assert.True(program.Answered(1052, 0), shown);
		Assert.Equal("<eid>\r\n<pat_prn>" + card["firstName"] + "</pat_prn>\r\n<pat_nom>" + card["surname"] + "</pat_nom>\r\n<pat_sex>" + card["gender"] + "</pat_sex>\r\n"
			+ "<pat_dn>" + born.ToString("dd MMM yyyy", CultureInfo.InvariantCulture).ToUpperInvariant() + "</pat_dn>\r\n<pat_mat>" + card["nationalNumber"] + "</pat_mat>\r\n"
			+ "<pat_adr>" + card["street"] + "</pat_adr>\r\n<code_cp>" + card["zipCode"] + "</code_cp>\r\n<loc_lib>" + card["municipality"] + "</loc_lib>\r\n</eid>",
			File.ReadAllText(eid, Encoding.GetEncoding(28591)));
	}
}
