/*
 * Asks a remote service for a document's status and stores the answer on a message row. The
 * message key arrives in lparam. It is used to read the message's user and document number from
 * mycn_msg, then that user's identifiers from mycn_users. Credentials and endpoints come from row
 * 1 of dw_1. After VérifierStatutDocument runs, the reply or error text is written to resp_msg and
 * committed. Message 1041 is then posted to the handle passed in wparam. Any negative SQLCode only
 * shows a message box, and the steps still run to the end.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;
using Sybase.PowerBuilder.Win;
	public partial class c__w_lanvifen : PBWindow {
		
		[PBEventToken((PBEventTokens)96)]
		[PBEvent("pm_statut_doc")]
		public virtual PBLong pm_statut_doc(PBULong wparam, PBLong lparam) {
			PBULong l_wparam = PBULong.DefaultValue;
			PBLong l_idmsg = PBLong.DefaultValue;
			PBLong l_iduser = PBLong.DefaultValue;
			PBLongLong l_numdocmsg = PBLongLong.DefaultValue;
			PBString l_nihii = PBString.DefaultValue;
			PBString l_mand = PBString.DefaultValue;
			PBString l_org = PBString.DefaultValue;
			PBString l_orgtype = PBString.DefaultValue;
			PBString l_orgstype = PBString.DefaultValue;
			PBString l_mandtype = PBString.DefaultValue;
			PBString l_mandstype = PBString.DefaultValue;
			PBString l_resp = PBString.DefaultValue;
			PBString l_numdoc = PBString.DefaultValue;
			PBString l_login = PBString.DefaultValue;
			PBString l_pass = PBString.DefaultValue;
			PBString l_xkms2 = PBString.DefaultValue;
			PBString l_wseasync = PBString.DefaultValue;
			LanviFen.Client.MELRALOR.Model.Téléchargement.RetourStatutDuFicher l_retour = default(LanviFen.Client.MELRALOR.Model.Téléchargement.RetourStatutDuFicher);
			IPBValue[] l_into;
			
			// The hourglass cursor is set again before the datawindow read and before the service
			// call, since each of those steps can take time.
			Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
			l_wparam = wparam;
			
			l_idmsg = lparam;
			
			///* Recherche des données concernant le message */
			l_into = new IPBValue[]{l_iduser, l_numdocmsg};
			// Only a negative SQLCode is reported here; a row that is not found does not stop the
			// code, and the next query uses whatever value is then in l_iduser.
			PBSQL.Select(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,
				new DBStatement(new DBStatement(new string[]{"select key_user,numdoc_msg     from mycn_msg    WHERE key_msg = ", " "}, new IPBValue[]{l_idmsg}), new DBOutputVarInfo[]{new DBOutputVarInfo(false), new DBOutputVarInfo(false)}),
				new IPBValue[]{l_idmsg}, l_into, new PBDataType[]{PBDataType.Long, PBDataType.LongLong}, c__a_lanvifen.GetCurrentApplication().sqlca);
			// The selected values are read back from the l_into array into the locals, which the
			// later steps use.
			l_iduser = (PBLong)l_into[0];
			l_numdocmsg = (PBLongLong)l_into[1];
			if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < new PBLong(0)) {
				Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_statut_doc 010 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
			}
			
			///* on recherche le user */
			l_into = new IPBValue[]{l_nihii, l_mand, l_org, l_orgtype, l_orgstype, l_mandtype, l_mandstype};
			// Fetches the user's identifiers (nihii, mandate, organisation and their type and
			// subtype codes), which are passed to the service as strings.
			PBSQL.Select(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,
				new DBStatement(new DBStatement(new string[]{"select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,   mandtype_mycn,mandstype_mycn     from mycn_users    WHERE key_user = ", " "}, new IPBValue[]{l_iduser}),
					new DBOutputVarInfo[]{new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false)}),
				new IPBValue[]{l_iduser}, l_into, new PBDataType[]{PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String}, c__a_lanvifen.GetCurrentApplication().sqlca);
			l_nihii = (PBString)l_into[0];
			l_mand = (PBString)l_into[1];
			l_org = (PBString)l_into[2];
			l_orgtype = (PBString)l_into[3];
			l_orgstype = (PBString)l_into[4];
			l_mandtype = (PBString)l_into[5];
			l_mandstype = (PBString)l_into[6];
			if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < new PBLong(0)) {
				Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_statut_doc 020 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
			}
			// The 64-bit document number becomes text for the service call and the header line;
			// for example, 123456789012 becomes "123456789012".
			l_numdoc = Sybase.PowerBuilder.PBSystemFunctions.String((PBAny)l_numdocmsg);
			
			///* Accès aux paramètres LanviFen */
			Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
			// AcceptText pushes any pending edit in dw_1 into its data, so the reads below see
			// what the user last typed.
			dw_1.AcceptText();
			// Each of these four reads takes a named column from row 1 of dw_1; that row holds the
			// login, password and the two endpoint values.
			l_login = (PBString)((PBExtObject)dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
			l_pass = (PBString)((PBExtObject)dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
			l_xkms2 = (PBString)((PBExtObject)dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
			l_wseasync = (PBString)((PBExtObject)dw_1.Object)[new PBString("wseasync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
			
			///* Interrogation de LanviFen about statut  */
			Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
			// Assigning Text replaces the contents of mle_msg, so earlier output in the box is
			// cleared and a fresh header is started.
			mle_msg.Text = new PBString("STATUT DOCUMENT N° ") + l_numdoc + new PBString(" : ") + new PBString("\r\n");
			l_retour = LanviFen.Client.MELRALOR.Model.Téléchargement.VérifierStatutDocument((string)l_login, (string)l_pass, (string)l_xkms2, (string)l_wseasync, (string)l_nihii, (string)l_org, (string)l_orgtype, (string)l_orgstype, (string)l_mand, (string)l_mandtype, (string)l_mandstype, (string)l_numdoc);
			// bEffectue decides which text is kept: sReponse on success, sErreur on failure. Both
			// end up in the same resp_msg column, with no flag telling them apart.
			if (l_retour.bEffectue) {
				l_resp = (PBString)l_retour.sReponse;
			}
			else {
				l_resp = (PBString)l_retour.sErreur;
			}
			
			///* enregistre la réponse dans le message */
			PBSQL.Update(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis,
				new DBStatement(new string[]{"update mycn_msg    SET resp_msg = ", "    WHERE key_msg = ", " "}, new IPBValue[]{l_resp, l_idmsg}),
				new IPBValue[]{l_resp, l_idmsg}, c__a_lanvifen.GetCurrentApplication().sqlca);
			// An update failure is shown to the user, but the commit below still runs.
			if (c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < new PBLong(0)) {
				Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_statut_doc 030 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
			}
			PBSQL.Commit(((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis, c__a_lanvifen.GetCurrentApplication().sqlca);
			
			// Posts message 1041, with 0 as wparam and the message key as lparam, to the window
			// whose handle came in wparam. The receiver can then reload that message's response;
			// because the message is posted, it is handled after this event returns.
			Sybase.PowerBuilder.Win.PBSystemFunctions.Post((PBLong)l_wparam, new PBUInt((ushort)1041), new PBLong(0), l_idmsg);
			// The event always returns 0, so callers learn about errors only through the message
			// boxes.
			return new PBLong(0);
		}
	}
