/*
 * Runs a hidden worker window that answers window messages from a calling application. pm_open
 * connects the shared sqlca transaction using settings from the application's INI file, and
 * pm_close disconnects and ends the program. pm_open must run first, because pm_assurabilite needs
 * that connection. pm_assurabilite loads a queued request row from mycn_msg and the matching user
 * settings from mycn_users, then parses the request text for the patient identifiers. It reads
 * credentials from row 1 of dw_1 and makes a synchronous insurability call, then writes OK or NOK
 * and the reply text back to the same row. Finally it commits and posts a reply to the window
 * handle it received.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using Sybase.PowerBuilder.DB;
using LanviFen.Client.MELRALOR;


public partial class c__w_lanvifen : PBWindow {

	[Sybase.PowerBuilder.PBEventTokenAttribute((Sybase.PowerBuilder.PBEventTokens)80)]
	[Sybase.PowerBuilder.PBEventAttribute("pm_icon_event")]
	public virtual PBLong pm_icon_event(PBULong wparam, PBLong lparam) {
		return new PBLong(0);
	}
	// Opens the database session. wparam is the window handle of the calling application; it is
	// kept in handle_dormelor so a reply can be posted to it later.
	[Sybase.PowerBuilder.PBEventTokenAttribute((Sybase.PowerBuilder.PBEventTokens)81)]
	[Sybase.PowerBuilder.PBEventAttribute("pm_open")]
	public virtual PBLong pm_open(PBULong wparam, PBLong lparam) {
		PBString ls_dbparm;
		
		handle_dormelor = wparam;
		// DBMS comes from key "dbms" in section "Connexion" of the INI file and is lowercased, so
		// "ODBC" in the file still matches the test below. A missing key gives an empty string,
		// which skips the ODBC branch.
		c__a_lanvifen.GetCurrentApplication().sqlca.DBMS = Sybase.PowerBuilder.PBSystemFunctions.Lower(Sybase.PowerBuilder.Win.PBSystemFunctions.ProfileString(c__a_lanvifen.GetCurrentApplication().pm_ini_file,"Connexion","dbms",""));
		if (c__a_lanvifen.GetCurrentApplication().sqlca.DBMS == "odbc")  {
			// Lowercasing DBParm also turns "UID=" into "uid=", which lets the exact "uid=" search
			// further down find it.
			ls_dbparm = Sybase.PowerBuilder.PBSystemFunctions.Lower(Sybase.PowerBuilder.Win.PBSystemFunctions.ProfileString(c__a_lanvifen.GetCurrentApplication().pm_ini_file,"Connexion","dbparm",""));
			// Each "***" in the parameter string is replaced by the same value that LogPass gets
			// below.
			ls_dbparm = c__f_global_replace.f_global_replace(ls_dbparm,"***","<DB_PASSWORD>");
			c__a_lanvifen.GetCurrentApplication().sqlca.DBParm = ls_dbparm;
			// With AutoCommit off, the update in pm_assurabilite stays in an open transaction
			// until its explicit Commit.
			c__a_lanvifen.GetCurrentApplication().sqlca.AutoCommit = false;
			// LogID is cut out of DBParm in two steps. First it takes everything after "uid=",
			// then everything before the next ";". For example, "dsn=x;uid=doc;pwd=p" gives
			// "doc;pwd=p" and then "doc". The "uid=" and ";" put at the ends are found only when
			// DBParm has none of its own, so "dsn=x;uid=doc" gives "doc" and "dsn=x" gives "".
			c__a_lanvifen.GetCurrentApplication().sqlca.LogID = Sybase.PowerBuilder.PBSystemFunctions.MidA(c__a_lanvifen.GetCurrentApplication().sqlca.DBParm + ";uid=",Sybase.PowerBuilder.PBSystemFunctions.PosA(c__a_lanvifen.GetCurrentApplication().sqlca.DBParm + ";uid=","uid=") + 4);
			c__a_lanvifen.GetCurrentApplication().sqlca.LogID = Sybase.PowerBuilder.PBSystemFunctions.MidA(c__a_lanvifen.GetCurrentApplication().sqlca.LogID,1,Sybase.PowerBuilder.PBSystemFunctions.PosA(c__a_lanvifen.GetCurrentApplication().sqlca.LogID + ";",";") - 1);
			c__a_lanvifen.GetCurrentApplication().sqlca.LogPass = "<DB_PASSWORD>";
		}
		// Connects with whatever sqlca holds at this point. For a DBMS other than odbc, only DBMS
		// is set in this method.
		PBSQL.Start(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,c__a_lanvifen.GetCurrentApplication().sqlca,(bool)c__a_lanvifen.GetCurrentApplication().FreeDBLibraries);
		// A failed connect only shows a message. The event still returns 0, and later queries on
		// sqlca will fail.
		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < 0 )  {
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title,"ERROR Connect : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText,new PBIconValue(PBIcon.Exclamation));
		}
		
		return new PBLong(0);
	}
	[Sybase.PowerBuilder.PBEventTokenAttribute((Sybase.PowerBuilder.PBEventTokens)82)]
	[Sybase.PowerBuilder.PBEventAttribute("pm_close")]
	public virtual PBLong pm_close(PBULong wparam, PBLong lparam) {
		
		// Disconnects before the window closes and Halt ends the application, so nothing runs
		// after this event.
		PBSQL.Stop(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,c__a_lanvifen.GetCurrentApplication().sqlca);
		Sybase.PowerBuilder.Win.PBSystemFunctions.Close(this);
		PBApplication.CurrentApplication.Halt(true);
		
		return new PBLong(0);
	}
	[Sybase.PowerBuilder.PBEventTokenAttribute((Sybase.PowerBuilder.PBEventTokens)92)]
	[Sybase.PowerBuilder.PBEventAttribute("pm_assurabilite")]
	public virtual PBLong pm_assurabilite(PBULong wparam, PBLong lparam) {
		
		PBULong ll_wparam = PBULong.DefaultValue;
		PBLong ll_lparam = PBLong.DefaultValue;
		PBLong ll_cle_user = PBLong.DefaultValue;
		PBLong ll_pos = PBLong.DefaultValue;
		PBString ls_requ_msg = PBString.DefaultValue;
		PBString ls_nihii = PBString.DefaultValue;
		PBString ls_mand = PBString.DefaultValue;
		PBString ls_org = PBString.DefaultValue;
		PBString ls_orgtype = PBString.DefaultValue;
		PBString ls_orgstype = PBString.DefaultValue;
		PBString ls_mandtype = PBString.DefaultValue;
		PBString ls_mandstype = PBString.DefaultValue;
		PBString ls_login = PBString.DefaultValue;
		PBString ls_pass = PBString.DefaultValue;
		PBString ls_xkms2 = PBString.DefaultValue;
		PBString ls_niss_patient = PBString.DefaultValue;
		PBString ls_mut_patient = PBString.DefaultValue;
		PBString ls_numinsc_patient = PBString.DefaultValue;
		PBString ls_typemsg_msg;
		PBString ls_stat_msg = PBString.DefaultValue;
		PBString ls_resp_msg = PBString.DefaultValue;
		PBString ls_typeass = PBString.DefaultValue;
		PBString ls_type = PBString.DefaultValue;
		PBDateTime ldt_datedebut = PBDateTime.DefaultValue;
		PBDateTime ldt_datefin = PBDateTime.DefaultValue;
		PBString ls_ref = PBString.DefaultValue;
		PBString ls_typecontact = PBString.DefaultValue;
		PBString ls_wsesync = PBString.DefaultValue;
		PBBoolean lb_testflag = PBBoolean.DefaultValue;
		LanviFen.Client.MELRALOR.Model.Assurabilité.RetourAssurabilité linv_secu;
		linv_secu = default(LanviFen.Client.MELRALOR.Model.Assurabilité.RetourAssurabilité);
		// The hourglass cursor stays up during the blocking database work and remote call.
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.HourGlass));
		ll_wparam = wparam;
		ll_lparam = lparam;
		
		// The select fills these slots rather than the locals, so the locals are copied back out
		// of the array once it returns.
		Sybase.PowerBuilder.IPBValue[] lpbv_msg = new Sybase.PowerBuilder.IPBValue[]{
			ll_cle_user
			, ls_requ_msg
			, ls_typeass
		};
		// Looks up the queued message by key_msg = lparam. If no row matches, SQLCode is 100, not
		// negative, so no error is shown and the three values keep their defaults.
		PBSQL.Select(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,new Sybase.PowerBuilder.DB.DBStatement(new Sybase.PowerBuilder.DB.DBStatement(new string[]{
			"select key_user,requ_msg,type_msg " + 
			"    from mycn_msg " + 
			"   WHERE key_msg = "
			, " "
		}
		,new Sybase.PowerBuilder.IPBValue[]{
			ll_lparam
		})
		,new Sybase.PowerBuilder.DB.DBOutputVarInfo[]{
			new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
		})
		,new Sybase.PowerBuilder.IPBValue[]{
			ll_lparam
		}
		,lpbv_msg
		,new Sybase.PowerBuilder.PBDataType[]{
			Sybase.PowerBuilder.PBDataType.LongType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
		}
		,c__a_lanvifen.GetCurrentApplication().sqlca);
		ll_cle_user = (PBLong)lpbv_msg[0];
		ls_requ_msg = (PBString)lpbv_msg[1];
		ls_typeass = (PBString)lpbv_msg[2];
		
		// A negative SQLCode only shows a message and processing continues. The user lookup below
		// then runs with whatever key_user holds.
		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < 0)  {
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title,"ERROR pm_assurabilite 010 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		Sybase.PowerBuilder.IPBValue[] lpbv_user = new Sybase.PowerBuilder.IPBValue[]{
			ls_nihii
			, ls_mand
			, ls_org
			, ls_orgtype
			, ls_orgstype
			, ls_mandtype
			, ls_mandstype
		};
		// Reads the sender's settings for the key_user found in the message row. These are passed
		// unchanged to the remote call.
		PBSQL.Select(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,new Sybase.PowerBuilder.DB.DBStatement(new Sybase.PowerBuilder.DB.DBStatement(new string[]{
			"select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,  " +
			" mandtype_mycn,mandstype_mycn " +
			"    from mycn_users " +
			"   WHERE key_user = "
			, " "
		}
		,new Sybase.PowerBuilder.IPBValue[]{
			ll_cle_user
		})
		,new Sybase.PowerBuilder.DB.DBOutputVarInfo[]{
			new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
			, new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
		})
		,new Sybase.PowerBuilder.IPBValue[]{
			ll_cle_user
		}
		,lpbv_user
		,new Sybase.PowerBuilder.PBDataType[]{
			Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
			, Sybase.PowerBuilder.PBDataType.StringType
		}
		,c__a_lanvifen.GetCurrentApplication().sqlca);
		ls_nihii = (PBString)lpbv_user[0];
		ls_mand = (PBString)lpbv_user[1];
		ls_org = (PBString)lpbv_user[2];
		ls_orgtype = (PBString)lpbv_user[3];
		ls_orgstype = (PBString)lpbv_user[4];
		ls_mandtype = (PBString)lpbv_user[5];
		ls_mandstype = (PBString)lpbv_user[6];
		
		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < 0)  {
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title,"ERROR pm_assurabilite 020 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		// The date range defaults to a fixed start date through today at midnight. A "FROM=" part
		// in the request text can replace the start date.
		ldt_datedebut = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Date("01/01/2009"),Sybase.PowerBuilder.PBSystemFunctions.Time("00:00:00"));
		ldt_datefin = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Today(),Sybase.PowerBuilder.PBSystemFunctions.Time("00:00:00"));
		// Text after "FROM=" is parsed as the start date. The request is then cut to end two
		// characters before "FROM=", which drops the separator. For example, "NISS=85 FROM=x" has
		// "FROM=" at 9, so Mid(1, 7) leaves "NISS=85".
		ll_pos = Sybase.PowerBuilder.PBSystemFunctions.Pos(ls_requ_msg,"FROM=");
		if (ll_pos > 0 )  {
			ldt_datedebut = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Date(Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg,ll_pos + 5)),Sybase.PowerBuilder.PBSystemFunctions.Time("00:00:00"));
			ls_requ_msg = Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg,1,ll_pos - 2);
		}
		
		// In the NISS form, everything after "NISS=" is the patient number, so the text "NISS=85"
		// gives "85". The other two identifiers are blanked.
		if (Sybase.PowerBuilder.PBSystemFunctions.Pos(ls_requ_msg,"NISS=") > 0 )  {
			ls_niss_patient = Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg,Sybase.PowerBuilder.PBSystemFunctions.Pos(ls_requ_msg,"NISS=") + 5);
			ls_mut_patient = "";
			ls_numinsc_patient = "";
			mle_msg.Text += ("Niss=" + ls_niss_patient) + "\r\n";
		} else {
			// In the other form, the first four characters are skipped. The first identifier runs
			// from character 5 up to "/", and the second starts 10 characters after "/". For
			// example, "abcd300/efghijklm12345" has "/" at 8, so it gives "300" and "12345".
			ll_pos = Sybase.PowerBuilder.PBSystemFunctions.Pos(ls_requ_msg,"/");
			ls_mut_patient = Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg,5,ll_pos - 5);
			ls_numinsc_patient = Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg,ll_pos + 10);
			ls_niss_patient = "";
			mle_msg.Text += ("sNumMut=" + ls_mut_patient) + "\r\n";
			mle_msg.Text += ("sMut=" + ls_numinsc_patient) + "\r\n";
		}
		
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.HourGlass));
		
		// AcceptText moves any edit still pending in dw_1 into its buffer, so the values read next
		// include text just typed.
		dw_1.AcceptText();
		
		// Login, password, xkms2 and wsesync all come from row 1 of dw_1.
		ls_login = (PBString)(((PBExtObject)dw_1.Object)["login",new PBUInt((ushort)1),new Sybase.PowerBuilder.PBUnboundedLongArray(new PBLong[]{new PBLong(1)}),Sybase.PowerBuilder.PBBoolean.True]);
		
		ls_pass = (PBString)(((PBExtObject)dw_1.Object)["pass",new PBUInt((ushort)1),new Sybase.PowerBuilder.PBUnboundedLongArray(new PBLong[]{new PBLong(1)}),Sybase.PowerBuilder.PBBoolean.True]);
		
		ls_xkms2 = (PBString)(((PBExtObject)dw_1.Object)["xkms2",new PBUInt((ushort)1),new Sybase.PowerBuilder.PBUnboundedLongArray(new PBLong[]{new PBLong(1)}),Sybase.PowerBuilder.PBBoolean.True]);
		
		ls_wsesync = (PBString)(((PBExtObject)dw_1.Object)["wsesync",new PBUInt((ushort)1),new Sybase.PowerBuilder.PBUnboundedLongArray(new PBLong[]{new PBLong(1)}),Sybase.PowerBuilder.PBBoolean.True]);
		
		// Message type ASS_1 maps to "1" and ASS_2 maps to "2". Any other type leaves ls_type at
		// its default value.
		ls_typemsg_msg = ls_typeass;
		if (ls_typemsg_msg == "ASS_1" )  {
			ls_type = "1";
		} else if (ls_typemsg_msg == "ASS_2" )  {
			ls_type = "2";
		}
		
		// Reference, contact type and test flag are fixed values, not taken from the request.
		ls_ref = "SOFT33";
		ls_typecontact = "1";
		lb_testflag = false;
		mle_msg.Text += ("\r\nASSURABILITE SYNC") + "\r\n";
		// The call is synchronous and blocks until the service answers. PowerBuilder values are
		// cast to .NET types, including both date bounds.
		linv_secu = LanviFen.Client.MELRALOR.Model.Assurabilité.ExecuterDemandeAssurabilitéSync((string)ls_login,(string)ls_pass,(string)ls_xkms2,(string)ls_wsesync,(string)ls_nihii,(string)ls_org,(string)ls_orgtype,(string)ls_orgstype,(string)ls_mand,(string)ls_mandtype,(string)ls_mandstype,(string)ls_niss_patient,(string)ls_numinsc_patient,(string)ls_mut_patient,(System.DateTime)ldt_datedebut,(System.DateTime)ldt_datefin,(string)ls_ref,(string)ls_type,(string)ls_typecontact,(bool)lb_testflag);
		// bEffectue decides the outcome. On success the reply text is stored, otherwise the error
		// text is, and either one goes into resp_msg.
		if (linv_secu.bEffectue)  {
			mle_msg.Text += ("RESPONSE : " + linv_secu.sReponse) + "\r\n";
			ls_stat_msg = "OK";
			ls_resp_msg = (PBString)linv_secu.sReponse;
		} else {
			mle_msg.Text += linv_secu.sErreur + "\r\n";
			ls_stat_msg = "NOK";
			ls_resp_msg = (PBString)linv_secu.sErreur;
		}
		
		// The status and reply are written back to the same mycn_msg row that was read at the
		// start, identified by lparam.
		PBSQL.Update(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,new Sybase.PowerBuilder.DB.DBStatement(new string[]{
			"update mycn_msg " + 
			"   SET stat_msg = "
			, ",resp_msg = "
			, "    WHERE key_msg = "
			, " "
		}
		,new Sybase.PowerBuilder.IPBValue[]{
			ls_stat_msg
			, ls_resp_msg
			, ll_lparam
		})
		,new Sybase.PowerBuilder.IPBValue[]{
			ls_stat_msg
			, ls_resp_msg
			, ll_lparam
		}
		,c__a_lanvifen.GetCurrentApplication().sqlca);
		
		// An update error is only shown, and the commit below still runs.
		if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < 0)  {
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title,"ERROR pm_assurabilite 030 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		// When AutoCommit is off, as pm_open sets for ODBC, the update stays uncommitted until
		// this call.
		PBSQL.Commit(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,c__a_lanvifen.GetCurrentApplication().sqlca);
		
		// Posts message 1037 to the handle passed in wparam, with the message key as lparam, so
		// the caller knows which row is finished. This runs even if earlier steps reported errors.
		Sybase.PowerBuilder.Win.PBSystemFunctions.Post((PBLong)ll_wparam,(PBUInt)1037,(PBLong)0,ll_lparam);
		
		return new PBLong(0);
	}

}
