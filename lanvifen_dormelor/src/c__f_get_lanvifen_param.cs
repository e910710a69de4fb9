using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;


/// <summary>
/// Two overloads share this name: the parameterless one returns the next mailbox key, the string
/// one returns a LanviFen setting for the current mode.
/// </summary>
[PBGroup("f_get_lanvifen_param", PBGroupType.Function, @"c:\pbf.32\melvitia\pb11\lanvifen\a_lanvifen.pbl", null)]

public class c__f_get_lanvifen_param : PBFunction_Object
{
	[PBFunction("f_get_lanvifen_param", new string[] {}, PBModifier.None, PBFunctionType.Public)]
	public static PBLong f_get_lanvifen_param ()
	{
		//Determines last key_mai and increments by one.
	
		PBLong rtn_Var;
		rtn_Var = PBLong.DefaultValue;
	
		IPBValue[] lrgc_args_1 = new IPBValue[1];
		lrgc_args_1[0] = rtn_Var;
		nint RTThis_1 = ((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis;
		
		
		DBStatement dbStatement1 = new DBStatement(new string[]{
			@"select Max (key_mai) from mycn_mailbox "
		}, null);
		DBStatement dbStatement2 = new DBStatement(dbStatement1,new DBOutputVarInfo[]{new DBOutputVarInfo(false)});
	
		// Automatic SQL: SELECT Max(mycn_mailbox.key_mai)   INTO  :rtn_Var FROM mycn_mailbox
		PBSQL.Select (RTThis_1, dbStatement2, null, lrgc_args_1, new PBDataType[] {PBDataType.Long}, c__a_lanvifen.GetCurrentApplication().sqlca);
	
		rtn_Var = ((PBLong)(lrgc_args_1[0]));
		// A negative SQLCode only shows a message box; execution continues and still returns a
		// key.
		if ((bool)(((PBLong)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode)) < new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString(@"ERROR"), new PBString(@"f_make_key_mai : ")+(c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText));
		}
		// MAX over an empty table gives NULL; treating it as 0 makes the first key 1.
		if ((bool)PBSystemFunctions.IsNull(rtn_Var))
		{
			rtn_Var = new PBInt(0);
		}
		// Highest key plus one, e.g. max 41 gives 42. Two callers reading before either inserts
		// get the same key.
		rtn_Var++;
	
		return rtn_Var;
	}
	[PBFunction("f_get_lanvifen_param", new string[] {@"string"}, PBModifier.None, PBFunctionType.Public)]
	public static PBString f_get_lanvifen_param (PBString param_arg)
	{
		//begin of variables declaration
		PBString local_string;
	PBString param_string;
	// end of variables declaration
		local_string = c__a_lanvifen.GetCurrentApplication().pm_mycn_mode;
		// The mode match is exact and case-sensitive; any value other than "PROD" or "PILOT" falls
		// through to "?".
		if ((bool)(local_string == new PBString(@"PROD")))
		{
			param_string = param_arg;
			// Recognised names are "login", "pass", "xkms2", "wsesync" and "wseasync"; anything
			// else returns "?".
			if ((bool)(param_string == new PBString(@"login")))
			{
				return new PBString(@"LOGIN_PLACEHOLDER");
			}
			else if ((bool)(param_string == new PBString(@"pass")))
			{
				return new PBString(@"PASSWORD_PLACEHOLDER");
			}
			else if ((bool)(param_string == new PBString(@"xkms2")))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2");
			}
			else if ((bool)(param_string == new PBString(@"wsesync")))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/services/care-provider/sync");
			}
			else if ((bool)(param_string == new PBString(@"wseasync")))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/async");
			}
			else
			{
				return new PBString(@"?");
			}
		}
		else if ((bool)(local_string == new PBString(@"PILOT")))
		{
			param_string = param_arg;
			if ((bool)(param_string == new PBString(@"login")))
			{
				return new PBString(@"LOGIN_PLACEHOLDER");
			}
			else if ((bool)(param_string == new PBString(@"pass")))
			{
				return new PBString(@"PASSWORD_PLACEHOLDER");
			}
			else if ((bool)(param_string == new PBString(@"xkms2")))
			{
				return new PBString(@"https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2");
			}
			else if ((bool)(param_string == new PBString(@"wsesync")))
			{
				return new PBString(@"https://pilot.lanvifen.be:9443/services/care-provider/sync");
			}
			else if ((bool)(param_string == new PBString(@"wseasync")))
			{
				return new PBString(@"https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/async");
			}
			else
			{
				return new PBString(@"?");
			}
		}
		else
		{
			return new PBString(@"?");
		}
	}
}
