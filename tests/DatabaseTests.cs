using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;
using Xunit;

// The program's database work through the embedded-SQL stand-in and the real PostgreSQL that
// lanvifen_dormelor/db/setup.sh prepares. Each test works inside the connection's open transaction
// and rolls it back, so the shared tables keep their rows.
public class DatabaseTests : IDisposable
{
	readonly c__a_lanvifen app;
	readonly PBTransaction sqlca;

	public DatabaseTests()
	{
		app = c__a_lanvifen.GetCurrentApplication();
		app.sqlca = new PBTransaction();
		sqlca = app.sqlca;
		sqlca.DBMS = "odbc";
		// The sample ini's connect string with its password filled in as pm_open does.
		sqlca.DBParm = "dsn=lanvifen;uid=lanvifen;pwd=<DB_PASSWORD>";
		sqlca.AutoCommit = false;
		PBSQL.Start(IntPtr.Zero, sqlca, false);
		Assert.True(0 == (int)sqlca.SQLCode, (string)sqlca.SQLErrText);
	}

	public void Dispose()
	{
		sqlca.DbTransaction.Rollback();
		sqlca.Connection.Close();
	}

	void Execute(string sql)
	{
		PBSQL.Update(IntPtr.Zero, new DBStatement(new[] { sql }, null), null, sqlca);
		Assert.True((int)sqlca.SQLCode >= 0, (string)sqlca.SQLErrText);
	}

	[Fact]
	public void MakeKeyMaiGivesHighestKeyPlusOne()
	{
		Execute("delete from mycn_mailbox");
		Execute("insert into mycn_mailbox (key_mai, code_gri) values (41, 'A'), (7, 'B')");
		Assert.Equal(42, (int)c__f_make_key_mai.f_make_key_mai());
	}

	[Fact]
	public void MakeKeyMaiGivesOneOnAnEmptyTable()
	{
		Execute("delete from mycn_mailbox");
		Assert.Equal(1, (int)c__f_make_key_mai.f_make_key_mai());
	}

	[Fact]
	public void GetLanviFenParamGivesTheModesValues()
	{
		PBString mode = app.pm_mycn_mode;
		try
		{
			app.pm_mycn_mode = "PILOT";
			Assert.Equal("https://pilot.lanvifen.be:9443/services/care-provider/sync", (string)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString("wsesync")));
			Assert.Equal("?", (string)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString("other")));
			app.pm_mycn_mode = "PROD";
			Assert.Equal("https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2", (string)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString("xkms2")));
			app.pm_mycn_mode = "TEST";
			Assert.Equal("?", (string)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString("xkms2")));
		}
		finally
		{
			app.pm_mycn_mode = mode;
		}
	}
}
