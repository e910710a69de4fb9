/*
 * Handles a custom window message that downloads one document for a stored message and records the
 * outcome. It reads the message's user key and document number from mycn_msg, that user's
 * identifiers from mycn_users, and the login, pass, xkms2 and wseasync values from dw_1. It then
 * calls the flat download wrapper. Responses starting with 41, 42, 43 or 89 are split into fixed
 * 901-character records and saved in mycn_msg_det. Other responses are fetched again as XML and
 * stored as a blob in resp_msg. The status is written back to mycn_msg, everything is committed in
 * one commit, and message 1040 is posted to the handle received in wparam.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;
using Sybase.PowerBuilder.Win;
using LanviFen.Client.MELRALOR;

public partial class c__w_lanvifen : PBWindow
{
	/// <summary>
	/// lparam carries the key_msg of the mycn_msg row to process and is reused as the key in every
	/// statement. wparam is only the handle that receives the closing Post. The event always
	/// returns 0, so SQL errors are reported only through message boxes and download errors only
	/// through mle_msg and the stored NOK status.
	/// </summary>
	[PBEvent("pm_document"), PBEventToken(PBEventTokens.pbm_custom01)]
	public virtual PBLong pm_document(PBULong wparam, PBLong lparam)
	{
		PBULong wpar__ = PBULong.DefaultValue;
		PBLong lpar__ = PBLong.DefaultValue;
		PBLong rowno__ = PBLong.DefaultValue;
		PBLong keyuser__ = PBLong.DefaultValue;
		PBLongLong iddoc__ = PBLongLong.DefaultValue;
		PBString sReponse__ = PBString.DefaultValue;
		PBString sPrefix__;
		PBString sNumDoc__ = PBString.DefaultValue;
		PBString sInami__ = PBString.DefaultValue;
		PBString sMand__ = PBString.DefaultValue;
		PBString sOrg__ = PBString.DefaultValue;
		PBString sOrgType__ = PBString.DefaultValue;
		PBString sOrgSType__ = PBString.DefaultValue;
		PBString sMandType__ = PBString.DefaultValue;
		PBString sMandSType__ = PBString.DefaultValue;
		PBString sLogin__ = PBString.DefaultValue;
		PBString sPass__ = PBString.DefaultValue;
		PBString sXkms2__ = PBString.DefaultValue;
		PBString sWseAsync__ = PBString.DefaultValue;
		PBString sReturnCode__ = PBString.DefaultValue;
		PBString sTypeXML__ = PBString.DefaultValue;
		PBString sRef__ = PBString.DefaultValue;
		PBString sRespMsg__ = PBString.DefaultValue;
		PBBlob xmldoc__ = PBBlob.DefaultValue;
		PBBoolean bMultireps__ = PBBoolean.DefaultValue;
		PBString row__ = PBString.DefaultValue;
		PBString typdoc__ = PBString.DefaultValue;
		PBString memo__ = PBString.DefaultValue;
		LanviFen.Client.MELRALOR.Model.Téléchargement.RetourTéléchargement rtFlat__;
		LanviFen.Client.MELRALOR.Model.Téléchargement.RetourTéléchargement rtXml__;

		// statements
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
		wpar__ = wparam;
		lpar__ = lparam;
		{
						IPBValue[] __params = new IPBValue[]{keyuser__, iddoc__};

		// Loads the message's user key into keyuser__ and its document number into iddoc__. Output
		// values bind by position to __params, in the order of the selected columns.
		PBSQL.Select(PBSession.CurrentSession.rtthis, new DBStatement(new DBStatement(new string[]{
                    "select key_user,numdoc_msg     from mycn_msg    WHERE key_msg = ",
                    " "}, new IPBValue[]{lpar__}), new DBOutputVarInfo[]{
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false)
                }), new IPBValue[]{lpar__}, __params, new PBDataType[]{
                PBDataType.LONG,
                PBDataType.LONGLONG
            }, c__a_lanvifen.GetCurrentApplication().sqlca);
			keyuser__ = (PBLong)(__params[0]);
			iddoc__ = (PBLongLong)(__params[1]);
		}
		// A failed select only shows a message and does not return, so the later steps still run
		// with whatever values the select left in keyuser__ and iddoc__.
		if(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (PBLong)(new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, (PBString)"ERROR pm_document 010 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		{
						
		IPBValue[] __params = new IPBValue[]{sInami__, sMand__, sOrg__, sOrgType__, sOrgSType__, sMandType__, sMandSType__};

		// Columns bind by position, so sInami__ receives nihii_mycn, sMand__ receives
		// mand_mycn, sOrg__ receives org_mycn, and so on. Reordering either the columns or
		// __params changes which value each variable gets.
		PBSQL.Select(PBSession.CurrentSession.rtthis, new DBStatement(new DBStatement(new string[]{
                    "select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,   mandtype_mycn,mandstype_mycn     from mycn_users    WHERE key_user = ",
                    " "}, new IPBValue[]{keyuser__}), new DBOutputVarInfo[]{
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false),
                    new DBOutputVarInfo(false)
                }), new IPBValue[]{keyuser__}, __params, new PBDataType[]{
                PBDataType.STRING,
                PBDataType.STRING,
                PBDataType.STRING,
                PBDataType.STRING,
                PBDataType.STRING,
                PBDataType.STRING,
                PBDataType.STRING
            }, c__a_lanvifen.GetCurrentApplication().sqlca);
			sInami__ = (PBString)(__params[0]);
			sMand__ = (PBString)(__params[1]);
			sOrg__ = (PBString)(__params[2]);
			sOrgType__ = (PBString)(__params[3]);
			sOrgSType__ = (PBString)(__params[4]);
			sMandType__ = (PBString)(__params[5]);
			sMandSType__ = (PBString)(__params[6]);
		}
		if(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (PBLong)(new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, (PBString)"ERROR pm_document 020 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		// The wrapper and the progress text both take the document number as text, so a value of
		// 123456 becomes "123456".
		sNumDoc__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.String((PBAny)iddoc__);
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
		// AcceptText pushes any pending edit into dw_1, so the reads below see what the user has
		// just typed rather than the previous value.
		dw_1.AcceptText();
		// Only row 1 of dw_1 is read for the credentials and settings passed to both wrapper
		// calls.
		sLogin__ = (PBString)((PBExtObject)dw_1.Object)[(PBString)"login", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{(PBLong)(new PBInt(1))}), PBBoolean.True];
		sPass__ = (PBString)((PBExtObject)dw_1.Object)[(PBString)"pass", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{(PBLong)(new PBInt(1))}), PBBoolean.True];
		sXkms2__ = (PBString)((PBExtObject)dw_1.Object)[(PBString)"xkms2", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{(PBLong)(new PBInt(1))}), PBBoolean.True];
		sWseAsync__ = (PBString)((PBExtObject)dw_1.Object)[(PBString)"wseasync", new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{(PBLong)(new PBInt(1))}), PBBoolean.True];
		// --- MAINTENANT on appelle le WRAPPER !!!!
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
		// Assigning to mle_msg replaces any earlier text, and every later message appends to it,
		// so mle_msg shows only the current download.
		mle_msg.Text = (PBString)"TELECHARGER DOCUMENT N° " + sNumDoc__ + (PBString)" : " + (PBString)"\r\n";
		// The argument order must match the wrapper signature, which takes sOrg__ and
		// sOrgType__ before sOrgSType__ and sMand__. The same order is reused for the second call.
		rtFlat__ = LanviFen.Client.MELRALOR.Model.Téléchargement.TelechargerDocumentFlatAsync((string)(sLogin__),(string)(sPass__),(string)(sXkms2__),(string)(sWseAsync__),(string)(sInami__),(string)(sOrg__),(string)(sOrgType__),(string)(sOrgSType__),(string)(sMand__),(string)(sMandType__),(string)(sMandSType__),(string)(sNumDoc__));
		// bEffectue tells success from failure. On failure, sErreur holds the text that is both
		// shown and stored as the response.
		if(rtFlat__.bEffectue)
		{
			mle_msg.Text = (PBString)mle_msg.Text + (PBString)"RESPONSE : " + (PBString)rtFlat__.sReponse + (PBString)"\r\n";
			sReponse__ = (PBString)rtFlat__.sReponse;
			// OK is set as soon as the flat download succeeds. The XML branch below replaces it
			// with NOK when its second call fails.
			sReturnCode__ = (PBString)("OK");
			sPrefix__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Left(sReponse__, (PBLong)(new PBInt(2)));
			// These four prefixes select the multi-record path handled by the loop further down.
			// Mid is 1-based, so the reference is characters 21 through 34 of the first record.
			if (sPrefix__ == (PBString)("41") || sPrefix__ == (PBString)("42") || sPrefix__ == (PBString)("43") || sPrefix__ == (PBString)("89"))
			{
				bMultireps__ = new PBBoolean(true);
				sTypeXML__ = (PBString)("MEDICO_ADM");
				sRef__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Mid(sReponse__, (PBLong)(new PBInt(21)), (PBLong)(new PBInt(14)));
			}
			else
			{
				bMultireps__ = new PBBoolean(false);
				// A single document is fetched a second time in full XML. Only that second answer
				// is kept; when it fails, its error is stored as for a failed first download.
				rtXml__ = LanviFen.Client.MELRALOR.Model.Téléchargement.TelechargerDocumentAsync((string)(sLogin__),(string)(sPass__),(string)(sXkms2__),(string)(sWseAsync__),(string)(sInami__),(string)(sOrg__),(string)(sOrgType__),(string)(sOrgSType__),(string)(sMand__),(string)(sMandType__),(string)(sMandSType__),(string)(sNumDoc__));
				if(rtXml__.bEffectue)
				{
					sReponse__ = (PBString)rtXml__.sReponse;
					// The full XML is kept as a blob for the UPDATEBLOB below, because the text
					// column update truncates to 32000 characters.
					xmldoc__.AssignFrom((PBBlob)Sybase.PowerBuilder.PBSystemFunctions.Blob((PBAny)sReponse__));
					// The type and reference come from fixed positions in the XML text: 6
					// characters from position 424 and 14 from position 444. A shorter response
					// yields shorter or empty values here instead of an error.
					sTypeXML__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Mid(sReponse__, (PBLong)(new PBInt(424)), (PBLong)(new PBInt(6)));
					sRef__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Mid(sReponse__, (PBLong)(new PBInt(444)), (PBLong)(new PBInt(14)));
					// Clearing the text makes the first update store an empty resp_msg, which the
					// blob update then fills. Because bMultireps__ is false, the detail loop is
					// skipped.
					sReponse__ = new PBString("");
				}
				else
				{
					mle_msg.Text = (PBString)mle_msg.Text + (PBString)"ERREUR : " + (PBString)rtXml__.sErreur + (PBString)"\r\n";
					sReturnCode__ = (PBString)("NOK");
					sReponse__ = (PBString)rtXml__.sErreur;
					sTypeXML__ = new PBString("");
				}
			}
		}
		else
		{
			mle_msg.Text = (PBString)mle_msg.Text + (PBString)"ERREUR : " + (PBString)rtFlat__.sErreur + (PBString)"\r\n";
			sReturnCode__ = (PBString)("NOK");
			sReponse__ = (PBString)rtFlat__.sErreur;
			sTypeXML__ = new PBString("");
		}
		// Left caps the stored text at 32000 characters. A 40000-character multi-record response
		// stores only its first 32000 in resp_msg, while the detail loop still walks the full
		// sReponse__.
		sRespMsg__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Left(sReponse__, (PBLong)(new PBInt(32000)));
		{
										
		IPBValue[] __params = new IPBValue[]{sReturnCode__, sTypeXML__, sRef__, sRespMsg__, lpar__};

		// The status update runs for every outcome, with either OK or NOK, so the message row
		// always records the latest attempt.
		PBSQL.Update(PBSession.CurrentSession.rtthis, new DBStatement(new string[]{
                    "update mycn_msg    SET stat_msg = ",
                    ",typdoc_msg = ",
                    ",refe_msg = ",
                    ",resp_msg = ",
                    "    WHERE key_msg = ",
                    " "}, __params), new IPBValue[]{sReturnCode__, sTypeXML__, sRef__, sRespMsg__, lpar__}, c__a_lanvifen.GetCurrentApplication().sqlca);
		}
		if(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (PBLong)(new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, (PBString)"ERROR pm_document 030 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
		}
		// Only a successful XML download fills xmldoc__, so only that path overwrites resp_msg
		// with the complete document.
		if(Sybase.PowerBuilder.PBSystemFunctions.Len(xmldoc__) > (PBLong)(new PBInt(0)))
		{
						
		IPBValue[] __params = new IPBValue[]{xmldoc__, lpar__};

		PBSQL.UpdateBlob(PBSession.CurrentSession.rtthis, new DBStatement(new string[]{
                    "updateblob mycn_msg    SET resp_msg = ",
                    "    WHERE key_msg = ",
                    " "}, __params), new IPBValue[]{xmldoc__, lpar__}, xmldoc__, c__a_lanvifen.GetCurrentApplication().sqlca);
			if(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (PBLong)(new PBInt(0)))
			{
								
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, (PBString)"ERROR pm_document 040 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
			}
		}
		// For example, a 1803-character response gives record 1 from characters 1–901. Mid from
		// 902 then keeps the remaining 902 characters. After Trim, record 2 takes the next 901
		// characters, leaving 1 character, and the loop stops. Any remainder of 6 characters or
		// fewer is never stored.
		if(bMultireps__)
		{
			// inde_msd numbers the records 1, 2, 3 in response order, because the counter starts
			// at 0 and is incremented before each insert.
			rowno__ = (PBLong)(new PBInt(0));
			while(Sybase.PowerBuilder.PBSystemFunctions.Len(sReponse__) > (PBLong)(new PBInt(6)))
			{
				rowno__++;
				row__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Left(sReponse__, (PBLong)(new PBInt(901)));
				// Each record carries its own type in its first 6 characters. Its memo comes from
				// characters 21–34, the same offset used for the whole response's reference.
				typdoc__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Left(row__, (PBLong)(new PBInt(6)));
				memo__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Mid(row__, (PBLong)(new PBInt(21)), (PBLong)(new PBInt(14)));
				{
										
				IPBValue[] __params = new IPBValue[]{lpar__, rowno__, iddoc__, typdoc__, row__, memo__};

				// Each record becomes one detail row tied to the message key and the document
				// number. A failed insert only shows a message, and the loop carries on with the
				// next record.
				PBSQL.Insert(PBSession.CurrentSession.rtthis, new DBStatement(new string[]{
                    "insert INTO mycn_msg_det    (key_msg,inde_msd,numdoc_msd,typdoc_msd,resp_msd,memo_msd)   VALUES (",
                    ",",
                    ",",
                    ",",
                    ",",
                    ",",
                    ")"}, __params), new IPBValue[]{lpar__, rowno__, iddoc__, typdoc__, row__, memo__}, c__a_lanvifen.GetCurrentApplication().sqlca);
				}
				if(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (PBLong)(new PBInt(0)))
				{
										
				Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, (PBString)"ERROR pm_document 050 : " + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
				}
				// Mid from 902 starts right after the 901-character record. Trim then drops
				// surrounding spaces, so padding between records does not shift the next record.
				sReponse__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Mid(sReponse__, (PBLong)(new PBInt(902)));
				sReponse__ = (PBString)Sybase.PowerBuilder.PBSystemFunctions.Trim(sReponse__);
			}
		}
		// One commit covers the status update, the blob update and every detail insert. It runs
		// even after any of them reported an error.
		PBSQL.Commit(PBSession.CurrentSession.rtthis, c__a_lanvifen.GetCurrentApplication().sqlca);
		// Post queues message 1040 instead of sending it, so the handle in wparam is notified only
		// after this event returns. The message key travels again as lparam.
		Sybase.PowerBuilder.Win.PBSystemFunctions.Post((PBLong)wpar__, (PBUInt)(new PBInt(1040)), (PBLong)(new PBInt(0)), lpar__);
		// end of statements
		return (PBLong)(new PBInt(0));
	}
}
