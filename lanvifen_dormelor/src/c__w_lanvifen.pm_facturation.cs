public partial class c__w_lanvifen : Sybase.PowerBuilder.Win.PBWindow {
    /// <summary>
    /// Handles a window message in which wparam carries the handle of the window to answer and
    /// lparam the key_msg of a mycn_msg row. It reads that row and its mycn_users row, takes login,
    /// password and two URLs from row 1 of dw_1, sends the invoice through
    /// ExecuterEnvoiFactureASync, stores the outcome in the same mycn_msg row, commits, and posts a
    /// reply to the caller. SQL errors only raise a message box and never stop the sequence.
    /// </summary>
    [Sybase.PowerBuilder.PBEventTokenAttribute((Sybase.PowerBuilder.PBEventTokens)93)]
    [Sybase.PowerBuilder.PBEventAttribute("pm_facturation")]
    public virtual Sybase.PowerBuilder.PBLong pm_facturation(Sybase.PowerBuilder.PBULong wparam, Sybase.PowerBuilder.PBLong lparam) {
        // Kept from wparam so the reply posted at the end goes back to the window that sent the
        // request.
        Sybase.PowerBuilder.PBULong callerHandle = Sybase.PowerBuilder.PBULong.DefaultValue;
        // The mycn_msg key, used three times: to select the message, as the WHERE value of the
        // final update, and as the lparam of the reply message.
        Sybase.PowerBuilder.PBLong messageKey = Sybase.PowerBuilder.PBLong.DefaultValue;
        Sybase.PowerBuilder.PBLong userKey = Sybase.PowerBuilder.PBLong.DefaultValue;
        // Character position of the first "/" in requestMessage; it bounds the substring taken as
        // requestPart.
        Sybase.PowerBuilder.PBLong slashPos = Sybase.PowerBuilder.PBLong.DefaultValue;
        // Holds the number parsed from a successful response; on failure it is set to null so that
        // numdoc_msg is stored as NULL.
        Sybase.PowerBuilder.PBLongLong documentNumber = Sybase.PowerBuilder.PBLongLong.DefaultValue;
        Sybase.PowerBuilder.PBString requestMessage = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString nihii = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString mandate = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString organisation = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString organisationType = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString organisationSubType = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString mandateType = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString mandateSubType = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString status = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString response = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString gridCode = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString fileName = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString requestPart = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString login = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString password = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString xkmsUrl = Sybase.PowerBuilder.PBString.DefaultValue;
        Sybase.PowerBuilder.PBString wseAsyncUrl = Sybase.PowerBuilder.PBString.DefaultValue;
        // Set only when the application mode is exactly PROD or PILOT; any other mode leaves its
        // default value.
        Sybase.PowerBuilder.PBBoolean pilotMode = Sybase.PowerBuilder.PBBoolean.DefaultValue;
        LanviFen.Client.MELRALOR.Model.Facturation.RetourFacturation retourFacturation = default(LanviFen.Client.MELRALOR.Model.Facturation.RetourFacturation);
        Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.HourGlass));
        callerHandle = wparam;
        messageKey = lparam;
        // The order of this array must match the selected columns key_user, code_gri, file_msg,
        // requ_msg, because results are copied back by index below.
        Sybase.PowerBuilder.IPBValue[] messageOutputs = new Sybase.PowerBuilder.IPBValue[]
        {
            userKey,
            gridCode,
            fileName,
            requestMessage
        };
        nint messageSession = ((Sybase.PowerBuilder.PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis;
        // The statement is kept as text fragments around the single bound value messageKey, which
        // goes into the WHERE clause.
        string[] messageSql = new string[]
        {
            "select key_user,code_gri,file_msg,requ_msg     from mycn_msg    WHERE key_msg = ",
            " "
        };
        Sybase.PowerBuilder.DB.DBStatement messageQuery = new Sybase.PowerBuilder.DB.DBStatement(messageSql, new Sybase.PowerBuilder.IPBValue[]
        {
            messageKey
        });
        // One output descriptor per selected column, four in all, in the same order as
        // messageOutputs.
        Sybase.PowerBuilder.DB.DBOutputVarInfo[] messageOutputInfo = new Sybase.PowerBuilder.DB.DBOutputVarInfo[]
        {
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
        };
        Sybase.PowerBuilder.DB.DBStatement messageStatement = new Sybase.PowerBuilder.DB.DBStatement(messageQuery, messageOutputInfo);
        Sybase.PowerBuilder.IPBValue[] messageInputs = new Sybase.PowerBuilder.IPBValue[1];
        messageInputs[0] = messageKey;
        // Only key_user is read as a Long; the other three columns are read as strings, matching
        // the locals they are copied into.
        Sybase.PowerBuilder.PBDataType[] messageTypes = new Sybase.PowerBuilder.PBDataType[]
        {
            Sybase.PowerBuilder.PBDataType.Long,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String
        };
        // Select fills messageOutputs in place, so the locals still hold their defaults until they
        // are copied back just below.
        Sybase.PowerBuilder.DB.PBSQL.Select(messageSession, messageStatement, messageInputs, messageOutputs, messageTypes, c__a_lanvifen.GetCurrentApplication().sqlca);
        userKey = (Sybase.PowerBuilder.PBLong)messageOutputs[0];
        gridCode = (Sybase.PowerBuilder.PBString)messageOutputs[1];
        fileName = (Sybase.PowerBuilder.PBString)messageOutputs[2];
        requestMessage = (Sybase.PowerBuilder.PBString)messageOutputs[3];
        // Only a negative SQLCode counts as an error; a row that is not found gives a positive
        // code, passes this check, and the outputs keep their default values.
        bool sqlOk = !(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(0));
        if (!sqlOk)
        {
            // The message box reports the error, but processing goes on with whatever values the
            // select left behind.
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new Sybase.PowerBuilder.PBString("ERROR pm_facturation 010 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }
        // Seven outputs in the column order of the user query below; each is copied back by index
        // after the select.
        Sybase.PowerBuilder.IPBValue[] userOutputs = new Sybase.PowerBuilder.IPBValue[]
        {
            nihii,
            mandate,
            organisation,
            organisationType,
            organisationSubType,
            mandateType,
            mandateSubType
        };
        nint userSession = ((Sybase.PowerBuilder.PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis;
        // Keyed by the userKey read from mycn_msg, so this query must run after the first one.
        string[] userSql = new string[]
        {
            "select nihii_mycn,mand_mycn,org_mycn,orgtype_mycn,orgstype_mycn,   mandtype_mycn,mandstype_mycn     from mycn_users    WHERE key_user = ",
            " "
        };
        Sybase.PowerBuilder.DB.DBStatement userQuery = new Sybase.PowerBuilder.DB.DBStatement(userSql, new Sybase.PowerBuilder.IPBValue[]
        {
            userKey
        });
        Sybase.PowerBuilder.DB.DBOutputVarInfo[] userOutputInfo = new Sybase.PowerBuilder.DB.DBOutputVarInfo[]
        {
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false),
            new Sybase.PowerBuilder.DB.DBOutputVarInfo(false)
        };
        Sybase.PowerBuilder.DB.DBStatement userStatement = new Sybase.PowerBuilder.DB.DBStatement(userQuery, userOutputInfo);
        Sybase.PowerBuilder.IPBValue[] userInputs = new Sybase.PowerBuilder.IPBValue[1];
        userInputs[0] = userKey;
        // Every user column, including nihii, is read as a string.
        Sybase.PowerBuilder.PBDataType[] userTypes = new Sybase.PowerBuilder.PBDataType[]
        {
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String,
            Sybase.PowerBuilder.PBDataType.String
        };
        Sybase.PowerBuilder.DB.PBSQL.Select(userSession, userStatement, userInputs, userOutputs, userTypes, c__a_lanvifen.GetCurrentApplication().sqlca);
        nihii = (Sybase.PowerBuilder.PBString)userOutputs[0];
        mandate = (Sybase.PowerBuilder.PBString)userOutputs[1];
        organisation = (Sybase.PowerBuilder.PBString)userOutputs[2];
        organisationType = (Sybase.PowerBuilder.PBString)userOutputs[3];
        organisationSubType = (Sybase.PowerBuilder.PBString)userOutputs[4];
        mandateType = (Sybase.PowerBuilder.PBString)userOutputs[5];
        mandateSubType = (Sybase.PowerBuilder.PBString)userOutputs[6];
        // Same negative-code check as for the message query, reported with code 020.
        sqlOk = !(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(0));
        if (!sqlOk)
        {
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new Sybase.PowerBuilder.PBString("ERROR pm_facturation 020 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }
        Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.HourGlass));
        // AcceptText moves any pending edit into dw_1, so the reads below also see text that is
        // still in the edit control.
        this.dw_1.AcceptText();
        // Reads the login column from row 1 of dw_1; all four settings come from that single row.
        Sybase.PowerBuilder.PBDWObject loginObject = this.dw_1.Object;
        Sybase.PowerBuilder.PBString loginColumn = new Sybase.PowerBuilder.PBString("login");
        Sybase.PowerBuilder.PBUInt loginBuffer = new Sybase.PowerBuilder.PBUInt((ushort)1);
        Sybase.PowerBuilder.PBLong[] loginRow = new Sybase.PowerBuilder.PBLong[1];
        loginRow[0] = (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(1);
        login = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)loginObject)[loginColumn, loginBuffer, new Sybase.PowerBuilder.PBUnboundedLongArray(loginRow), Sybase.PowerBuilder.PBBoolean.True];
        // Password from the pass column, same row and buffer as login.
        Sybase.PowerBuilder.PBDWObject passwordObject = this.dw_1.Object;
        Sybase.PowerBuilder.PBString passwordColumn = new Sybase.PowerBuilder.PBString("pass");
        Sybase.PowerBuilder.PBUInt passwordBuffer = new Sybase.PowerBuilder.PBUInt((ushort)1);
        Sybase.PowerBuilder.PBLong[] passwordRow = new Sybase.PowerBuilder.PBLong[1];
        passwordRow[0] = (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(1);
        password = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)passwordObject)[passwordColumn, passwordBuffer, new Sybase.PowerBuilder.PBUnboundedLongArray(passwordRow), Sybase.PowerBuilder.PBBoolean.True];
        // The xkms2 column supplies the URL passed to the send call as its third argument.
        Sybase.PowerBuilder.PBDWObject xkmsObject = this.dw_1.Object;
        Sybase.PowerBuilder.PBString xkmsColumn = new Sybase.PowerBuilder.PBString("xkms2");
        Sybase.PowerBuilder.PBUInt xkmsBuffer = new Sybase.PowerBuilder.PBUInt((ushort)1);
        Sybase.PowerBuilder.PBLong[] xkmsRow = new Sybase.PowerBuilder.PBLong[1];
        xkmsRow[0] = (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(1);
        xkmsUrl = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)xkmsObject)[xkmsColumn, xkmsBuffer, new Sybase.PowerBuilder.PBUnboundedLongArray(xkmsRow), Sybase.PowerBuilder.PBBoolean.True];
        // The wseasync column supplies the URL passed as its fourth argument.
        Sybase.PowerBuilder.PBDWObject wseAsyncObject = this.dw_1.Object;
        Sybase.PowerBuilder.PBString wseAsyncColumn = new Sybase.PowerBuilder.PBString("wseasync");
        Sybase.PowerBuilder.PBUInt wseAsyncBuffer = new Sybase.PowerBuilder.PBUInt((ushort)1);
        Sybase.PowerBuilder.PBLong[] wseAsyncRow = new Sybase.PowerBuilder.PBLong[1];
        wseAsyncRow[0] = (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(1);
        wseAsyncUrl = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)wseAsyncObject)[wseAsyncColumn, wseAsyncBuffer, new Sybase.PowerBuilder.PBUnboundedLongArray(wseAsyncRow), Sybase.PowerBuilder.PBBoolean.True];
        // Pos returns 0 when requestMessage contains no "/".
        slashPos = Sybase.PowerBuilder.PBSystemFunctions.Pos(requestMessage, new Sybase.PowerBuilder.PBString("/"));
        // Takes the characters from position 7 up to just before the slash; for "abcdef123/x" the
        // slash is at 10, so Mid(…, 7, 3) gives "123".
        requestPart = Sybase.PowerBuilder.PBSystemFunctions.Mid(requestMessage, (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(7), slashPos - (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(7));
        // The mode comes from an application-level variable, not from dw_1 or the database.
        Sybase.PowerBuilder.PBString mode = c__a_lanvifen.GetCurrentApplication().pm_mycn_mode;
        // sqlOk is reused as a general flag here; it is false when the mode is exactly "PROD", and
        // the comparison is an exact string match.
        sqlOk = !(bool)(mode == new Sybase.PowerBuilder.PBString("PROD"));
        if (!sqlOk)
        {
            // PROD means the send runs with pilotMode false.
            pilotMode = new Sybase.PowerBuilder.PBBoolean(false);
        }
        else
        {
            sqlOk = !(bool)(mode == new Sybase.PowerBuilder.PBString("PILOT"));
            if (!sqlOk)
            {
                // PILOT means the send runs with pilotMode true.
                pilotMode = new Sybase.PowerBuilder.PBBoolean(true);
            }
        }
        // Assignment replaces whatever mle_msg held before; the lines after the send append to it.
        this.mle_msg.Text = new Sybase.PowerBuilder.PBString("ENVOI FACTURATION ") + fileName + new Sybase.PowerBuilder.PBString(" : ") + new Sybase.PowerBuilder.PBString("\r\n");
        // Every PB value is cast to a .NET string or bool for the call; the returned object
        // supplies bEffectue, sReponse and sErreur, which are read below.
        retourFacturation = LanviFen.Client.MELRALOR.Model.Facturation.ExecuterEnvoiFactureASync((string)login, (string)password, (string)xkmsUrl, (string)wseAsyncUrl, (string)nihii, (string)organisation, (string)organisationType, (string)organisationSubType, (string)mandate, (string)mandateType, (string)mandateSubType, (string)requestPart, (string)fileName, (bool)pilotMode);
        // sqlOk is reused again and is false when bEffectue is true, so the first branch is the
        // success path.
        sqlOk = !retourFacturation.bEffectue;
        if (!sqlOk)
        {
            // On success the response text is shown and also stored in resp_msg.
            this.mle_msg.Text += new Sybase.PowerBuilder.PBString("RESPONSE : ") + (Sybase.PowerBuilder.PBString)retourFacturation.sReponse + new Sybase.PowerBuilder.PBString("\r\n");
            status = new Sybase.PowerBuilder.PBString("OK");
            response = (Sybase.PowerBuilder.PBString)retourFacturation.sReponse;
            // The response is also converted to a number for numdoc_msg; for example "12345" gives
            // 12345.
            documentNumber = Sybase.PowerBuilder.PBSystemFunctions.LongLong((Sybase.PowerBuilder.PBAny)retourFacturation.sReponse);
        }
        else
        {
            // On failure sErreur is shown and stored in resp_msg instead of the response, and the
            // status becomes NOK.
            this.mle_msg.Text += (Sybase.PowerBuilder.PBString)retourFacturation.sErreur + new Sybase.PowerBuilder.PBString("\r\n");
            status = new Sybase.PowerBuilder.PBString("NOK");
            response = (Sybase.PowerBuilder.PBString)retourFacturation.sErreur;
            documentNumber.SetNull();
        }
        nint updateSession = ((Sybase.PowerBuilder.PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis;
        // Fragments around four bound values, in order status, response, documentNumber,
        // messageKey.
        string[] updateSql = new string[]
        {
            "update mycn_msg    SET stat_msg = ",
            ",resp_msg = ",
            ",numdoc_msg = ",
            "    WHERE key_msg = ",
            " "
        };
        Sybase.PowerBuilder.DB.DBStatement updateStatement = new Sybase.PowerBuilder.DB.DBStatement(updateSql, new Sybase.PowerBuilder.IPBValue[]
        {
            status,
            response,
            documentNumber,
            messageKey
        });
        // Input order must follow the fragment order, or values would land in the wrong columns.
        Sybase.PowerBuilder.IPBValue[] updateInputs = new Sybase.PowerBuilder.IPBValue[4];
        updateInputs[0] = status;
        updateInputs[1] = response;
        updateInputs[2] = documentNumber;
        updateInputs[3] = messageKey;
        Sybase.PowerBuilder.DB.PBSQL.Update(updateSession, updateStatement, updateInputs, c__a_lanvifen.GetCurrentApplication().sqlca);
        // Reported with code 030; as with the earlier checks, execution continues.
        sqlOk = !(bool)(c__a_lanvifen.GetCurrentApplication().sqlca.SQLCode < (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(0));
        if (!sqlOk)
        {
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(this.Title, new Sybase.PowerBuilder.PBString("ERROR pm_facturation 030 : ") + c__a_lanvifen.GetCurrentApplication().sqlca.SQLErrText);
        }
        // The commit is issued whether or not the update reported an error.
        Sybase.PowerBuilder.DB.PBSQL.Commit(((Sybase.PowerBuilder.PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis, c__a_lanvifen.GetCurrentApplication().sqlca);
        // Post queues message 1038 to the calling window with messageKey as lparam, so the caller
        // can tell which mycn_msg row this reply is about; Post returns without waiting for the
        // message to be handled.
        Sybase.PowerBuilder.Win.PBSystemFunctions.Post((Sybase.PowerBuilder.PBLong)callerHandle, (Sybase.PowerBuilder.PBUInt)new Sybase.PowerBuilder.PBInt(1038), (Sybase.PowerBuilder.PBLong)new Sybase.PowerBuilder.PBInt(0), messageKey);
        // Returns 0 on every path, so the caller cannot tell success from failure by this value
        // alone.
        return new Sybase.PowerBuilder.PBLong(0);
    }
}
