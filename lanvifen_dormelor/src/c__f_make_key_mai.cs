/*
 * Returns one more than the largest key_mai in mycn_mailbox, read through the application's sqlca
 * transaction. A failed query only shows a message box, and the function still returns a value.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using Sybase.PowerBuilder.DB;

[PBGroupAttribute("f_make_key_mai", PBGroupType.Function_Object, "c:\\pbf.32\\melvitia\\pb11\\lanvifen\\a_lanvifen.pbl", null)]
public class c__f_make_key_mai : PBFunction_Object
{
	[PBFunctionAttribute("f_make_key_mai", new string[]{}, 0, PBFunctionType.Function)]
	public static PBLong f_make_key_mai()
	{
		PBLong l_key_mai = PBLong.DefaultValue;

		// PBSQL.Select fills this array rather than the local, so the result is read back from
		// into_values[0] afterwards.
		IPBValue[] into_values = { l_key_mai };

		PBSession pbsession = PBSession.CurrentSession;
		IntPtr rt_this = pbsession.rtthis;

		DBStatement sql_statement = new DBStatement(new[] {"select Max (key_mai) from mycn_mailbox "}, null);

		DBStatement select_statement = new DBStatement(sql_statement, new DBOutputVarInfo[] {new DBOutputVarInfo(false)});

		PBDataType[] into_types = new PBDataType[1];
		into_types[0] = PBDataType.LONG;
		PBSQL.Select(rt_this, select_statement, null, into_values, into_types, c__a_lanvifen.GetCurrentApplication().sqlca);
		l_key_mai = (PBLong) (into_values[0]);

		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < new PBInt(0))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("ERROR"), new PBString("f_make_key_mai : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}

		// An empty table makes Max return null, so this yields key 1.
		if (Sybase.PowerBuilder.PBSystemFunctions.IsNull(l_key_mai))
		{
			l_key_mai = new PBInt(0);
		}

		// For example, a largest key of 41 returns 42.
		l_key_mai++;

		return l_key_mai;
	}

	public c__f_make_key_mai()
	{
	}
}
