/*
 * Handles a mailbox request stored in the mycn_msg table. It loads the request's user and
 * code_gri, gathers that user's identity fields and the login data typed into dw_1, and asks the
 * Téléchargement service for the list of downloadable documents. Each returned document number not
 * yet in mycn_mailbox for the same code_gri is inserted there with status DOWNLOADABLE, and a
 * reply line is built for every document. The request row is then marked OK or NOK with that
 * reply, the work is committed, and a message is posted back to the calling window. Database
 * errors only raise a message box, and processing carries on after them.
 */
using System;
using LanviFen.Client.MELRALOR.Model;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using Sybase.PowerBuilder.DB;

public partial class c__w_lanvifen : PBWindow {

    [PBEvent("pm_mailbox")]
    [PBEventTokenAttribute(PBEventTokens.Mailbox)]
    public virtual PBLong pm_mailbox(PBULong wparam, PBLong lparam) {
        // Locals start at their PowerBuilder defaults, and l_values and l_stmt are reused for each
        // SQL statement below.
        PBULong l_wparam = PBULong.DefaultValue;
        PBLong l_lparam = PBLong.DefaultValue;
        PBLong l_cod_user = PBLong.DefaultValue;
        PBLong l_key_mai = PBLong.DefaultValue;
        PBLongLong l_numdoc_mai = PBLongLong.DefaultValue;
        PBString l_nihii = PBString.DefaultValue;
        PBString l_mand = PBString.DefaultValue;
        PBString l_org = PBString.DefaultValue;
        PBString l_org_type = PBString.DefaultValue;
        PBString l_org_stype = PBString.DefaultValue;
        PBString l_mand_type = PBString.DefaultValue;
        PBString l_mand_stype = PBString.DefaultValue;
        PBString l_stat_msg = PBString.DefaultValue;
        PBString l_resp_msg = PBString.DefaultValue;
        PBString l_code_gri = PBString.DefaultValue;
        PBString l_data = PBString.DefaultValue;
        PBString l_num_doc = PBString.DefaultValue;
        PBString l_stat_doc = PBString.DefaultValue;
        PBString l_login = PBString.DefaultValue;
        PBString l_pass = PBString.DefaultValue;
        PBString l_xkms2 = PBString.DefaultValue;
        PBString l_wseasync = PBString.DefaultValue;
        IPBValue[] l_values;
        DBStatement l_stmt;

        // Holds the service result: bEffectue picks the success branch, sReponse then carries the
        // document list, and sErreur carries the error text.
        Téléchargement.RetourListeTéléchargement mycn_resp;
        mycn_resp = default(Téléchargement.RetourListeTéléchargement);
        // Shows the hourglass while the database and service calls run.
        Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));

        // l_lparam is the request key bound into both mycn_msg statements, and l_wparam is the
        // target of the final Post.
        l_wparam = wparam;
        l_lparam = lparam;

        // Find the message data
        l_values = new IPBValue[] { l_cod_user, l_code_gri };
        // Looks up the request row by key_msg, and the two output slots receive key_user and
        // code_gri in that order.
        l_stmt = new DBStatement(new DBStatement(new string[] { "select key_user,code_gri     from mycn_msg    WHERE key_msg = ", " " }, new IPBValue[] { l_lparam }), new DBOutputVarInfo[] { new DBOutputVarInfo(false), new DBOutputVarInfo(false) });
        PBSQL.Select(((PBSessionBase)PBSession.CurrentSession).rtthis, l_stmt, new IPBValue[] { l_lparam }, l_values, new PBDataType[] { PBDataType.Long, PBDataType.String }, c__a_lanvifen.GetCurrentApplication().sqlca);
        // The select returns its values through l_values, so the locals are reassigned from the
        // array after the call.
        l_cod_user = (PBLong)l_values[0];
        l_code_gri = (PBString)l_values[1];
        // Only a negative SQLCode is reported here, and the handler goes on with whatever
        // l_cod_user and l_code_gri hold, so a missing row (code 100) passes silently.
        if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBLong(0))) {
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_mailbox 010 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }

        // Find user identification data
        l_values = new IPBValue[] { l_nihii, l_mand, l_org, l_org_type, l_org_stype, l_mand_type, l_mand_stype };
        // Reads the seven identity fields for key_user. They come back in select-list order, which
        // differs from the order in which they are passed to the service below.
        l_stmt = new DBStatement(new DBStatement(new string[] { "select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,   mandtype_mycn,mandstype_mycn     from mycn_users    WHERE key_user = ", " " }, new IPBValue[] { l_cod_user }), new DBOutputVarInfo[] { new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false), new DBOutputVarInfo(false) });
        PBSQL.Select(((PBSessionBase)PBSession.CurrentSession).rtthis, l_stmt, new IPBValue[] { l_cod_user }, l_values, new PBDataType[] { PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String, PBDataType.String }, c__a_lanvifen.GetCurrentApplication().sqlca);
        l_nihii = (PBString)l_values[0];
        l_mand = (PBString)l_values[1];
        l_org = (PBString)l_values[2];
        l_org_type = (PBString)l_values[3];
        l_org_stype = (PBString)l_values[4];
        l_mand_type = (PBString)l_values[5];
        l_mand_stype = (PBString)l_values[6];
        if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBLong(0))) {
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_mailbox 020 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }

        // Sets the hourglass again before the service call.
        Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));

        // Get the login data
        dw_1.AcceptText();
        // The AcceptText call just before pushes any value still being edited in dw_1 into its
        // buffer, so these reads of row 1 see it.
        l_login = (PBString)((PBExtObject)dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] { new PBLong(1) }), PBBoolean.True];
        l_pass = (PBString)((PBExtObject)dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] { new PBLong(1) }), PBBoolean.True];
        l_xkms2 = (PBString)((PBExtObject)dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] { new PBLong(1) }), PBBoolean.True];
        l_wseasync = (PBString)((PBExtObject)dw_1.Object)[new PBString("wseasync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] { new PBLong(1) }), PBBoolean.True];

        // Display headers in message box
        mle_msg.Text = new PBString("LISTE DOCUMENTS TELECHARGEABLES") + new PBString(" : ") + new PBString("\r\n");

        // Get all downloadable documents
        mycn_resp = Téléchargement.ListeDocumentsTéléchargeables((string)l_login, (string)l_pass, (string)l_xkms2, (string)l_wseasync, (string)l_nihii, (string)l_org, (string)l_org_type, (string)l_org_stype, (string)l_mand, (string)l_mand_type, (string)l_mand_stype);

        // Only a successful call is parsed, and otherwise the service's error text becomes both
        // the display line and the stored reply.
        if (mycn_resp.bEffectue) {
            // Display Received Message
            mle_msg.Text += new PBString("RESPONSE : ") + (PBString)mycn_resp.sReponse + new PBString("\r\n");
            // Consume Each Message
            l_stat_msg = new PBString("OK");
            l_data = (PBString)mycn_resp.sReponse;
            // sReponse is read as document numbers, each ending with '|'. Each pass takes the text
            // before the first '|' and drops it along with the separator, so text after the last
            // '|' is never processed. For example, "1205|1300|" yields 1205 then 1300, while
            // "1205|1300" yields only 1205.
            while (Sybase.PowerBuilder.PBSystemFunctions.Pos(l_data, new PBString("|")) > new PBLong(0)) {
                l_num_doc = Sybase.PowerBuilder.PBSystemFunctions.Mid(l_data, new PBLong(1), Sybase.PowerBuilder.PBSystemFunctions.Pos(l_data, new PBString("|")) - new PBLong(1));
                l_data = Sybase.PowerBuilder.PBSystemFunctions.Mid(l_data, Sybase.PowerBuilder.PBSystemFunctions.Pos(l_data, new PBString("|")) + new PBLong(1));
                // The number is converted to a 64-bit integer for the numdoc_mai comparison, while
                // l_num_doc keeps the text form for the reply line.
                l_numdoc_mai = Sybase.PowerBuilder.PBSystemFunctions.LongLong((PBAny)l_num_doc);
                // A document already in the mailbox is listed with no status of its own.
                l_stat_doc = new PBString("");

                // Check if downloadable file already exists in mailbox entries
                l_values = new IPBValue[] { l_key_mai };
                // Checks whether this document number already has a mailbox entry under the
                // request's code_gri.
                l_stmt = new DBStatement(new DBStatement(new string[] { "select key_mai  from mycn_mailbox    WHERE code_gri = ", " AND numdoc_mai = ", " " }, new IPBValue[] { l_code_gri, l_numdoc_mai }), new DBOutputVarInfo[] { new DBOutputVarInfo(false) });
                PBSQL.Select(((PBSessionBase)PBSession.CurrentSession).rtthis, l_stmt, new IPBValue[] { l_code_gri, l_numdoc_mai }, l_values, new PBDataType[] { PBDataType.Long }, c__a_lanvifen.GetCurrentApplication().sqlca);
                l_key_mai = (PBLong)l_values[0];
                if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBLong(0))) {
                    Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_mailbox 030 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
                }

                // If not found then insert new entry in 'downloadable' status
                if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode != new PBLong(100))) {
                    // SQLCode 100 means the lookup found no row, so only then is an entry made.
                    // After a lookup error the code is negative, so the document is listed without
                    // status and not inserted.
                    l_stat_doc = new PBString("DOWNLOADABLE");
                    // A fresh key is taken for each inserted row.
                    l_key_mai = c__f_make_key_mai.f_make_key_mai();
                    // The row stores the key, code_gri, numeric document number and DOWNLOADABLE
                    // status, and date_mai is set by the database's CURRENT DATE rather than by a
                    // client value.
                    l_stmt = new DBStatement(new string[] { "insert INTO mycn_mailbox    (key_mai,code_gri,numdoc_mai,stat_mai,date_mai)   VALUES (", ",", ",", ",", ",CURRENT DATE)" }, new IPBValue[] { l_key_mai, l_code_gri, l_numdoc_mai, l_stat_doc });
                    PBSQL.Insert(((PBSessionBase)PBSession.CurrentSession).rtthis, l_stmt, new IPBValue[] { l_key_mai, l_code_gri, l_numdoc_mai, l_stat_doc }, c__a_lanvifen.GetCurrentApplication().sqlca);
                    // A failed insert is shown, yet the document still appears as DOWNLOADABLE in
                    // its reply line.
                    if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBLong(0))) {
                        Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_mailbox 040 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
                    }
                }

                //  Display response for message
                l_resp_msg += l_num_doc + new PBString("\t") + l_stat_doc + new PBString("\r\n");
            }
        } else {
            // Display Error Message
            mle_msg.Text += (PBString)mycn_resp.sErreur + new PBString("\r\n");
            // On this branch l_resp_msg is replaced by the error text rather than appended to.
            l_stat_msg = new PBString("NOK");
            l_resp_msg = (PBString)mycn_resp.sErreur;
        }

        // update message status
        l_stmt = new DBStatement(new string[] { "update mycn_msg    SET stat_msg = ", ",resp_msg = ", "    WHERE key_msg = ", " " }, new IPBValue[] { l_stat_msg, l_resp_msg, l_lparam });
        PBSQL.Update(((PBSessionBase)PBSession.CurrentSession).rtthis, l_stmt, new IPBValue[] { l_stat_msg, l_resp_msg, l_lparam }, c__a_lanvifen.GetCurrentApplication().sqlca);
        // An update failure is only shown, and the commit that follows still runs, covering the
        // mailbox inserts and this update together.
        if (!(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode >= new PBLong(0))) {
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new PBString("ERROR pm_mailbox 060 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }

        // Commit Changes
        PBSQL.Commit(((PBSessionBase)PBSession.CurrentSession).rtthis, c__a_lanvifen.GetCurrentApplication().sqlca);

        // Post to window to display successful consume of message
        Sybase.PowerBuilder.Win.PBSystemFunctions.Post((PBLong)l_wparam, new PBUInt((ushort)1039), new PBLong(0), l_lparam);

        // Before returning, the handler posts message number 1039 to the window whose handle came
        // in wparam, passing the request key as its long argument. Because this is a post, it is
        // handled after this event finishes.
        return new PBLong(0);
    }
}
