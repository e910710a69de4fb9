/*
 * Supplies two kinds of value under one function name. The parameterless overload reads the
 * highest key_mai in mycn_mailbox through the application's sqlca transaction and returns that
 * value plus one. The string overload returns a fixed setting for a parameter name, chosen by the
 * application's pm_mycn_mode. Neither overload keeps state between calls, and each reads the
 * current application object every time it runs.
 */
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
	
		PBLong l_key_mai;
		l_key_mai = PBLong.DefaultValue;
	
		// PBSQL.Select fills this one-slot array in the order of the output types, so the result
		// is read back from slot 0 after the select.
		IPBValue[] into_values = new IPBValue[1];
		into_values[0] = l_key_mai;
		nint rt_this = Sybase.PowerBuilder.Win.PBSession.CurrentSession.rtthis;
		
		
		DBStatement sql_statement = new DBStatement(new string[]{
			@"select Max (key_mai) from mycn_mailbox "
		}, null);
		DBStatement select_statement = new DBStatement(sql_statement,new DBOutputVarInfo[]{new DBOutputVarInfo(false)});
	
		// Automatic SQL: SELECT Max(mycn_mailbox.key_mai)   INTO  :l_key_mai FROM mycn_mailbox
		PBSQL.Select (rt_this, select_statement, null, into_values, new PBDataType[] {PBDataType.Long}, c__a_lanvifen.GetCurrentApplication().sqlca);
	
		l_key_mai = ((PBLong)(into_values[0]));
		// A negative SQLCode means the select failed, but the message box only informs the user
		// and the function still goes on to return a key.
		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < new PBInt(0))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString(@"ERROR"), new PBString(@"f_make_key_mai : ")+(c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText));
		}
		// Max over an empty table gives null, so counting starts from 0 and the first key is 1;
		// with a highest key of 41 the result is 42.
		if (PBSystemFunctions.IsNull(l_key_mai))
		{
			l_key_mai = new PBInt(0);
		}
		l_key_mai++;
	
		return l_key_mai;
	}
	[PBFunction("f_get_lanvifen_param", new string[] {@"string"}, PBModifier.None, PBFunctionType.Public)]
	public static PBString f_get_lanvifen_param (PBString param_arg)
	{
		//begin of variables declaration
		PBString mode;
	// end of variables declaration
		mode = c__a_lanvifen.GetCurrentApplication().pm_mycn_mode;
		if (mode == new PBString(@"PROD"))
		{
			// Five parameter names are matched exactly for this mode, and any other name falls
			// through to the question mark.
			if (param_arg == new PBString(@"login"))
			{
				return new PBString(@"LOGIN_PLACEHOLDER");
			}
			else if (param_arg == new PBString(@"pass"))
			{
				return new PBString(@"PASSWORD_PLACEHOLDER");
			}
			else if (param_arg == new PBString(@"xkms2"))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2");
			}
			else if (param_arg == new PBString(@"wsesync"))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/services/care-provider/sync");
			}
			else if (param_arg == new PBString(@"wseasync"))
			{
				return new PBString(@"https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/async");
			}
			else
			{
				return new PBString(@"?");
			}
		}
		else if (mode == new PBString(@"PILOT"))
		{
			// PILOT accepts the same five names as PROD, but the three service names return
			// endpoints on a different host.
			if (param_arg == new PBString(@"login"))
			{
				return new PBString(@"LOGIN_PLACEHOLDER");
			}
			else if (param_arg == new PBString(@"pass"))
			{
				return new PBString(@"PASSWORD_PLACEHOLDER");
			}
			else if (param_arg == new PBString(@"xkms2"))
			{
				return new PBString(@"https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2");
			}
			else if (param_arg == new PBString(@"wsesync"))
			{
				return new PBString(@"https://pilot.lanvifen.be:9443/services/care-provider/sync");
			}
			else if (param_arg == new PBString(@"wseasync"))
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
			// A mode other than PROD or PILOT gives the same question mark as an unknown parameter
			// name, so callers cannot tell the two cases apart.
			return new PBString(@"?");
		}
	}
}
