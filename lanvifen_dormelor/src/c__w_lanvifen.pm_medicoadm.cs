/*
 * Sends one queued message for the key given in lparam and reports back to the window whose handle
 * is in wparam. It reads the message row from mycn_msg, then the sender's identity and mandate
 * fields from mycn_users using the key_user found in the first row. When the row has no file path
 * yet, it loads a Katz record into dw_print, fills a missing Katz address from the patient
 * columns, writes a text file through f_generate_type_410000 and stores the returned reference. It
 * then reads credentials from dw_1, calls ExecuterEnvoiDocumentASync, saves status, response and
 * document number, commits, and posts message 1053 back to the caller.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;
using Sybase.PowerBuilder.Win;
using LanviFen.Client.MELRALOR;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using PBSession = Sybase.PowerBuilder.Win.PBSession;


public partial class c__w_lanvifen : Sybase.PowerBuilder.Win.PBWindow {
	/// <summary>
	/// wparam carries the caller's window handle and lparam the mycn_msg key; every return path
	/// gives 0, so callers cannot learn the outcome from the return value.
	/// </summary>
	[PBEventAttribute("pm_medicoadm"), PBEventTokenAttribute(PBEventTokens.User + 0x6c)]
	public virtual PBLong pm_medicoadm(PBULong wparam, PBLong lparam)
	{
		PBULong lul_caller = PBULong.DefaultValue;
		PBLong pl_key_msg = PBLong.DefaultValue;
		PBLong pl_key_user = PBLong.DefaultValue;
		PBLongLong pll_numdoc = PBLongLong.DefaultValue;
		PBString ls_requ_msg = PBString.DefaultValue;
		PBString ls_nihii_mycn = PBString.DefaultValue;
		PBString ls_mand_mycn = PBString.DefaultValue;
		PBString ls_org_mycn = PBString.DefaultValue;
		PBString ls_orgtype_mycn = PBString.DefaultValue;
		PBString ls_orgstype_mycn = PBString.DefaultValue;
		PBString ls_mandtype_mycn = PBString.DefaultValue;
		PBString ls_mandstype_mycn = PBString.DefaultValue;
		PBString ls_stat_msg = PBString.DefaultValue;
		PBString ls_resp_msg = PBString.DefaultValue;
		PBString ls_code_gri = PBString.DefaultValue;
		PBString ls_file_msg = PBString.DefaultValue;
		PBString ls_priority = PBString.DefaultValue;
		PBString ls_kat_num = PBString.DefaultValue;
		PBString ls_refe_msg = PBString.DefaultValue;
		PBString ls_basedir = PBString.DefaultValue;
		PBString ls_kat_adrt = PBString.DefaultValue;
		PBInt li_FileNum = PBInt.DefaultValue;
		PBString ls_user = PBString.DefaultValue;
		PBString ls_pass = PBString.DefaultValue;
		PBString ls_xkms2 = PBString.DefaultValue;
		PBString ls_wseasync = PBString.DefaultValue;
		PBBoolean lb_IsTestMode = PBBoolean.DefaultValue;
		LanviFen.Client.MELRALOR.Model.Documents.RetourDocument lr_MCNReponse;
		lr_MCNReponse = default(LanviFen.Client.MELRALOR.Model.Documents.RetourDocument);
		

		PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.Hourglass));
		lul_caller = wparam;
		pl_key_msg = lparam;
		
		// The order of these slots must match both the column order of the SELECT and le_types,
		// because results are matched by position.
		IPBValue[] lv_into = new IPBValue[] {pl_key_user, ls_code_gri, ls_file_msg, 
		ls_requ_msg};
		nint ll_session = PBSession.CurrentSession.rtthis;
		IPBValue[] lv_args;
		string[] ls_sql;

		// The statement is split into fragments, and each argument in lv_args is bound between
		// consecutive fragments, so key_msg takes the value of pl_key_msg.
		ls_sql = new string[] {"select key_user,code_gri,file_msg,requ_msg     from mycn_msg    WHERE key_msg = ", " "};
		lv_args = new IPBValue[] {pl_key_msg};
		Sybase.PowerBuilder.DB.DBStatement lst_base = new Sybase.PowerBuilder.DB.DBStatement(ls_sql, lv_args);
		Sybase.PowerBuilder.DB.DBOutputVarInfo[] lo_outinfo = new Sybase.PowerBuilder.DB.DBOutputVarInfo[4];
		lo_outinfo[0] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo[1] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo[2] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo[3] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		Sybase.PowerBuilder.DB.DBStatement lst_select = new Sybase.PowerBuilder.DB.DBStatement(lst_base, lo_outinfo);
		lv_args = new IPBValue[] {pl_key_msg};
		IPBValue[] lv_inputs = lv_args;
		IPBValue[] lv_outputs = lv_into;
		PBDataType[] le_types = new PBDataType[] {PBDataType.Long, PBDataType.String, PBDataType.String, PBDataType.String};
		// Results are written into the lv_outputs array slots rather than into the locals, which
		// is why each local is reassigned from lv_into just below.
		PBSQL.Select(ll_session, lst_select, lv_inputs, lv_outputs, le_types, c__a_lanvifen.GetCurrentApplication().sqlca);
		pl_key_user = (PBLong)lv_into[0];
		ls_code_gri = (PBString)lv_into[1];
		ls_file_msg = (PBString)lv_into[2];
		ls_requ_msg = (PBString)lv_into[3];
		// A failed select only shows a message; execution continues with whatever the outputs
		// hold.
		if (!(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBInt(0)))
		{
			PBSystemFunctions.MessageBox(base.Title, (PBString)"ERROR pm_medicoadm 010 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		lv_into = new IPBValue[] {ls_nihii_mycn, ls_mand_mycn, ls_org_mycn, ls_orgtype_mycn, 
		ls_orgstype_mycn, ls_mandtype_mycn, ls_mandstype_mycn};
		ll_session = PBSession.CurrentSession.rtthis;
		// This lookup depends on pl_key_user from the first select, so the two selects must run in
		// this order.
		ls_sql = new string[] {"select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,   mandtype_mycn,mandstype_mycn     from mycn_users    WHERE key_user = ", " "};
		lv_args = new IPBValue[] {pl_key_user};
		Sybase.PowerBuilder.DB.DBStatement lst_base_users = new Sybase.PowerBuilder.DB.DBStatement(ls_sql, lv_args);
		Sybase.PowerBuilder.DB.DBOutputVarInfo[] lo_outinfo_users = new Sybase.PowerBuilder.DB.DBOutputVarInfo[7];
		lo_outinfo_users[0] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[1] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[2] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[3] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[4] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[5] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		lo_outinfo_users[6] = new Sybase.PowerBuilder.DB.DBOutputVarInfo(false);
		Sybase.PowerBuilder.DB.DBStatement lst_select_users = new Sybase.PowerBuilder.DB.DBStatement(lst_base_users, lo_outinfo_users);
		lv_args = new IPBValue[] {pl_key_user};
		lv_inputs = lv_args;
		lv_outputs = lv_into;
		le_types = new PBDataType[] {PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, 
		PBDataType.String, PBDataType.String, PBDataType.String};
		PBSQL.Select(ll_session, lst_select_users, lv_inputs, lv_outputs, le_types, c__a_lanvifen.GetCurrentApplication().sqlca);
		ls_nihii_mycn = (PBString)lv_into[0];
		ls_mand_mycn = (PBString)lv_into[1];
		ls_org_mycn = (PBString)lv_into[2];
		ls_orgtype_mycn = (PBString)lv_into[3];
		ls_orgstype_mycn = (PBString)lv_into[4];
		ls_mandtype_mycn = (PBString)lv_into[5];
		ls_mandstype_mycn = (PBString)lv_into[6];
		if (!(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBInt(0)))
		{
			PBSystemFunctions.MessageBox(base.Title, (PBString)"ERROR pm_medicoadm 020 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		// The block runs only when file_msg is empty or null, meaning the file still has to be
		// generated; '&' evaluates both sides.
		if (!(ls_file_msg != new PBString("") & !Sybase.PowerBuilder.PBSystemFunctions.IsNull((PBAny)ls_file_msg)))
		{
			// The last six characters of requ_msg are taken as the Katz number; for "ABCDEFGHIJKL"
			// this gives "GHIJKL", while the priority read further down from position 7 gives "G".
			ls_kat_num = Sybase.PowerBuilder.PBSystemFunctions.Right(ls_requ_msg, new PBLong(6));
			// The transaction object must be set before Retrieve can run.
			this.dw_print.SetTransObject(c__a_lanvifen.GetCurrentApplication().sqlca);
			
			// Exactly one row is required; zero or several rows end the event here, before any
			// status update, commit or post to the caller.
			if ((PBLong)this.dw_print.Retrieve((PBAny)ls_kat_num, new PBAny[0]) != new PBLong(1))
			{
				PBSystemFunctions.MessageBox((PBString)"Erreur", (PBString)"Erreur Retrieve Katz " + ls_kat_num, new PBIconValue(PBIcon.Exclamation));
				return new PBLong(0);
			}
			
			// Reads column katz_kat_adrt of row 1; the final True argument requests the primary
			// buffer's original value.
			ls_kat_adrt = (PBString)this.dw_print.Object[(PBString)"katz_kat_adrt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
			// '|' evaluates both the empty test and the null test.
			if (ls_kat_adrt == new PBString("") | Sybase.PowerBuilder.PBSystemFunctions.IsNull((PBAny)ls_kat_adrt))
			{
				// Address, postal code and locality are copied from the patient columns into the
				// Katz columns of row 1, and then Update writes them to the table.
				this.dw_print.Object[(PBString)"katz_kat_adrt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)})] = this.dw_print.Object[(PBString)"patient_pat_adrt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
				this.dw_print.Object[(PBString)"katz_code_cpt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)})] = this.dw_print.Object[(PBString)"patient_code_cpt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
				this.dw_print.Object[(PBString)"katz_loc_libt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)})] = this.dw_print.Object[(PBString)"patient_loc_libt", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
				if (!(this.dw_print.Update() != new PBInt(-1)))
				{
					PBSystemFunctions.MessageBox((PBString)"Erreur", (PBString)"Error updating table katz.kat_adrt", new PBIconValue(PBIcon.Exclamation));
					return new PBLong(0);
				}

			}
			
			
			// The base directory comes from the ini file, section Framework, key
			// Repertoire_Utilisateur; for "D:\Data" and Katz number 000123 the path becomes
			// "D:\Data\katz-000123.txt".
			ls_basedir = PBSystemFunctions.ProfileString(c__a_lanvifen.GetCurrentApplication().pm_ini_file, (PBString)"Framework", (PBString)"Repertoire_Utilisateur", (PBString)"");
			ls_file_msg = (ls_basedir + (PBString)"\\katz-") + ls_kat_num + (PBString)(".txt");
			// Any earlier file with the same name is removed before it is reopened for writing.
			PBSystemFunctions.FileDelete(ls_file_msg);
			// The file is opened in line mode for writing, with a write lock, and a negative
			// handle signals failure.
			li_FileNum = PBSystemFunctions.FileOpen(ls_file_msg, new PBFileModeValue(PBFileMode.LineMode), new PBFileAccessValue(PBFileAccess.Write), new PBFileLockValue(PBFileLock.LockWrite), new PBWriteModeValue(PBWriteMode.Replace));
			if (!((PBLong)li_FileNum >= new PBLong(0)))
			{
				PBSystemFunctions.MessageBox(base.Title, (PBString)"FILEOPEN_ERR " + ls_file_msg, new PBIconValue(PBIcon.Exclamation));
				return new PBLong(0);
			}
			
			
			// The reference is cleared before the generator fills it through ref.
			ls_refe_msg = new PBString("");
			// ls_refe_msg is filled by the generator and stored as refe_msg. A false result
			// closes the file and returns.
			if (!c__f_generate_type_410000.f_generate_type_410000(li_FileNum, this.dw_print, ref ls_refe_msg))
			{
				PBSystemFunctions.FileClose(li_FileNum);
				return new PBLong(0);
			}
			
			// The reference is saved on the message row; it is committed only by the Commit near
			// the end of the event.
			ll_session = PBSession.CurrentSession.rtthis;
			ls_sql = new string[] {"update mycn_msg    SET refe_msg = ", "    WHERE key_msg = ", " "};
			lv_args = new IPBValue[] {ls_refe_msg, pl_key_msg};
			Sybase.PowerBuilder.DB.DBStatement lst_update = new Sybase.PowerBuilder.DB.DBStatement(ls_sql, lv_args);
			lv_args = new IPBValue[] {ls_refe_msg, pl_key_msg};
			PBSQL.Update(ll_session, lst_update, lv_args, c__a_lanvifen.GetCurrentApplication().sqlca);
			if (!(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBInt(0)))
			{
				PBSystemFunctions.MessageBox(base.Title, (PBString)"ERROR pm_medicoadm 030 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
			}
			
			
			// FileClose returns 1 on success; the file is closed before its path is handed to the
			// send call below.
			if (PBSystemFunctions.FileClose(li_FileNum) != new PBInt(1))
			{
				PBSystemFunctions.MessageBox(base.Title, (PBString)"FILECLOSE_ERR" + ls_file_msg);
				return new PBLong(0);
			}
			
		}
		
		
		PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.Hourglass));
		// AcceptText pushes any pending edit into dw_1 so that the values read next include text
		// still being typed.
		this.dw_1.AcceptText();
		// Login, password and the two service settings are all read from row 1 of dw_1.
		ls_user = (PBString)this.dw_1.Object[(PBString)"login", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
		ls_pass = (PBString)this.dw_1.Object[(PBString)"pass", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
		ls_xkms2 = (PBString)this.dw_1.Object[(PBString)"xkms2", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
		ls_wseasync = (PBString)this.dw_1.Object[(PBString)"wseasync", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True];
		
		// The seventh character of requ_msg is used as the priority.
		ls_priority = Sybase.PowerBuilder.PBSystemFunctions.Mid(ls_requ_msg, new PBLong(7), new PBLong(1));
		PBString ls_pm_mycn_mode = c__a_lanvifen.GetCurrentApplication().pm_mycn_mode;
		
		// "PROD" clears the test flag and "PILOT" sets it; any other mode leaves lb_IsTestMode at
		// its initial default.
		if (ls_pm_mycn_mode == new PBString("PROD"))
		{
			lb_IsTestMode = new PBBoolean(false);
		}
		else
		{
			if (ls_pm_mycn_mode == new PBString("PILOT"))
			{
				lb_IsTestMode = new PBBoolean(true);
			}
		}
		
		
		// The message log is reset for this send and starts with the file path.
		this.mle_msg.Text = (PBString)"ENVOI DOC MEDICO ADM " + ls_file_msg + (PBString)" : " + (PBString)"\r\n";
		
		// The arguments are passed in a fixed order in which organisation fields come before
		// mandate fields, unlike the column order of the mycn_users select.
		lr_MCNReponse = LanviFen.Client.MELRALOR.Model.Documents.ExecuterEnvoiDocumentASync((string)ls_user, (string)ls_pass, (string)ls_xkms2, (string)ls_wseasync, (string)ls_nihii_mycn, (string)ls_org_mycn, (string)ls_orgtype_mycn, (string)ls_orgstype_mycn, (string)ls_mand_mycn, (string)ls_mandtype_mycn, (string)ls_mandstype_mycn, (string)ls_priority, (string)ls_file_msg, (bool)lb_IsTestMode);
		
		// On success the response text is logged, stored as resp_msg and converted to a LongLong
		// document number.
		if (lr_MCNReponse.bEffectue)
		{
			this.mle_msg.Text = this.mle_msg.Text + (PBString)"RESPONSE : " + (PBString)lr_MCNReponse.sReponse + (PBString)"\r\n";
			ls_stat_msg = (PBString)"OK";
			ls_resp_msg = (PBString)lr_MCNReponse.sReponse;
			pll_numdoc = Sybase.PowerBuilder.PBSystemFunctions.LongLong((PBAny)lr_MCNReponse.sReponse);
		}
		else
		{
			// On failure the error text is logged and stored instead, and numdoc_msg is set to
			// null.
			this.mle_msg.Text = this.mle_msg.Text + (PBString)lr_MCNReponse.sErreur + (PBString)"\r\n";
			ls_stat_msg = (PBString)"NOK";
			ls_resp_msg = (PBString)lr_MCNReponse.sErreur;
			pll_numdoc.SetNull();
		}
		
		
		nint ll_session_status = PBSession.CurrentSession.rtthis;
		// This writes the status, response and document number for the same key_msg; its error
		// label repeats "030" from the reference update.
		ls_sql = new string[] {"update mycn_msg    SET stat_msg = ", ",resp_msg = ", ",numdoc_msg = ", "    WHERE key_msg = ", " "};
		lv_args = new IPBValue[] {ls_stat_msg, ls_resp_msg, pll_numdoc, pl_key_msg};
		Sybase.PowerBuilder.DB.DBStatement lst_update_status = new Sybase.PowerBuilder.DB.DBStatement(ls_sql, lv_args);
		lv_args = new IPBValue[] {ls_stat_msg, ls_resp_msg, pll_numdoc, pl_key_msg};
		PBSQL.Update(ll_session_status, lst_update_status, lv_args, c__a_lanvifen.GetCurrentApplication().sqlca);
		if (!(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBInt(0)))
		{
			PBSystemFunctions.MessageBox(base.Title, (PBString)"ERROR pm_medicoadm 030 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		
		// The commit covers both mycn_msg updates; it is reached only when none of the early
		// returns in the generation block was taken.
		PBSQL.Commit(PBSession.CurrentSession.rtthis, c__a_lanvifen.GetCurrentApplication().sqlca);
		// Message 1053 is posted to the caller's handle with key_msg as lparam so the caller can
		// identify which message was processed.
		PBSystemFunctions.Post((PBLong)lul_caller, (PBUInt)new PBInt(1053), new PBLong(0), pl_key_msg);
		return new PBLong(0);
		
	}
	
}
