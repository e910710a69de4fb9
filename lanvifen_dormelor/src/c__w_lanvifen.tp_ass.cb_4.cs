/*
 * Runs an insurability request when a tab-page button is clicked, and shows the outcome in the
 * window's message box. The clicked handler reads credentials and organisation and mandate
 * settings from row 1 of the window's dw_1 datawindow, and the three patient identifiers from
 * single-line edits on its own tab page. It adds fixed dates and request codes, calls
 * Assurabilité.ExecuterDemandeAssurabilitéASync, and writes the response or the error into
 * mle_msg. The window is reached by three Parent hops (button, tab page, tab, window), so the
 * button must stay nested at exactly that depth. The constructor calls _init, which sets layout
 * and font and attaches clicked to ClickedEvent.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using LanviFen.Client.MELRALOR.Model;

public partial class c__w_lanvifen : PBWindow {
    #region Custom Controls

    #region WinControl:tab_m

    public partial class c__tab_m : PBTab {

        #region UserObject:tp_ass

        public partial class c__tp_ass : PBUserObject {
            #region Controls and Control Arrays

            #region WinControl:cb_4

            /// <summary>
            /// The attribute carries the same position, size, font and caption values that _init
            /// assigns when the button is constructed.
            /// </summary>
            [PBFieldInfoCollection("X", 41, typeof(PBInt), "Y", 332, typeof(PBInt), "Width", 471, typeof(PBInt), "Height", 96, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "Text", "Assurabilité Async", typeof(PBString))]
            public class c__cb_4 : PBCommandButton {
                //################################
                //#   PowerBuilder Script Section #
                //################################

                #region Events

                [PBEventToken(PBEventTokens.Clicked)]
                [PBEvent("clicked")]
                public override PBLong clicked() {
                    PBString login = PBString.DefaultValue;
                    PBString password = PBString.DefaultValue;
                    PBString Xkms2 = PBString.DefaultValue;
                    PBString WseAsync = PBString.DefaultValue;
                    PBString NihiiGestionnaire = PBString.DefaultValue;
                    PBString OrganismeAssureur = PBString.DefaultValue;
                    PBString OrgType = PBString.DefaultValue;
                    PBString OrgSousType = PBString.DefaultValue;
                    PBString MandatType = PBString.DefaultValue;
                    PBString MandatSousType = PBString.DefaultValue;
                    PBString Mandat = PBString.DefaultValue;
                    PBString NumNational = PBString.DefaultValue;
                    PBString NumAffiliation = PBString.DefaultValue;
                    PBString Mutuelle = PBString.DefaultValue;
                    PBString Reference = PBString.DefaultValue;
                    PBString TypeDemande = PBString.DefaultValue;
                    PBString TypeContact = PBString.DefaultValue;
                    PBDateTime DateDebut = PBDateTime.DefaultValue;
                    PBDateTime DateFin = PBDateTime.DefaultValue;
                    PBBoolean TestFlag = PBBoolean.DefaultValue;
                    Assurabilité.RetourAssurabilité Retour = default(Assurabilité.RetourAssurabilité);
                    PBLong l_ret = PBLong.DefaultValue;

                    // The mouse pointer is set to the arrow before the request runs and is not
                    // changed again in this handler.
                    Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.Arrow));

                    ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.AcceptText();

                    // The AcceptText call just above commits any value still being typed in dw_1,
                    // so the reads get what the user entered. Each read takes the named column
                    // from row 1 of dw_1 and casts it to PBString.
                    login = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["login", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    password = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["pass", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    Xkms2 = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["xkms2", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    WseAsync = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["wseasync", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    NihiiGestionnaire = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["nihii", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    OrganismeAssureur = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["organisation", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    Mandat = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["mandate", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    OrgType = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["orgtype", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    OrgSousType = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["orgsoustype", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    MandatType = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["mandtype", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    MandatSousType = (PBString)((PBExtObject) ((c__w_lanvifen) this.Parent.Parent.Parent).dw_1.Object)["mandsoustype", (PBUInt) 01, new PBUnboundedLongArray(new PBLong[1] {(PBLong) new PBInt(1)}), (PBBoolean) true];

                    // These three values come from the tab page itself (one Parent hop), unlike
                    // the dw_1 values, which need three hops to reach the window.
                    NumNational = ((c__tp_ass) this.Parent).sle_nat.Text;

                    NumAffiliation = ((c__tp_ass) this.Parent).sle_mat.Text;

                    Mutuelle = ((c__tp_ass) this.Parent).sle_mut.Text;

                    // The start date is fixed at midnight on 1 January 2008. Day and month are
                    // both 01, so the date string gives the same date whether it is read day-first
                    // or month-first.
                    DateDebut = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Date("01/01/2008"), Sybase.PowerBuilder.PBSystemFunctions.Time("00:00:00"));

                    // The end date is today at 00:00, not the current time. A click at 15:30 still
                    // sends that day's midnight.
                    DateFin = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Today(), Sybase.PowerBuilder.PBSystemFunctions.Time("00:00:00"));

                    // Reference, TypeDemande and TypeContact are constants passed unchanged to the
                    // request, so no user input affects them.
                    Reference = "";

                    TypeDemande = "2";

                    TypeContact = "1";

                    // TestFlag is always false here and goes to the call as the last argument.
                    TestFlag = false;

                    ((c__w_lanvifen) this.Parent.Parent.Parent).mle_msg.Text = "ASSURABILITE ASYNC" + "\r\n";

                    // The header line written just above replaces any previous text in mle_msg, so
                    // the result below is appended after it. Each PB value is cast to its .NET
                    // type (string, DateTime, bool) for the call, which returns a
                    // RetourAssurabilité.
                    Retour = Assurabilité.ExecuterDemandeAssurabilitéASync((string) login, (string) password, (string) Xkms2, (string) WseAsync, (string) NihiiGestionnaire, (string) OrganismeAssureur, (string) OrgType, (string) OrgSousType, (string) Mandat, (string) MandatType, (string) MandatSousType, (string) NumNational, (string) NumAffiliation, (string) Mutuelle, (DateTime) DateDebut, (DateTime) DateFin, (string) Reference, (string) TypeDemande, (string) TypeContact, (bool) TestFlag);

                    // bEffectue decides which field is shown: sReponse with a "RESPONSE : " prefix
                    // on success, otherwise sErreur as is. Either way exactly one CRLF-terminated
                    // line is added.
                    if (Retour.bEffectue) {
                        ((c__w_lanvifen) this.Parent.Parent.Parent).mle_msg.Text +=  "RESPONSE : " + Retour.sReponse + "\r\n";
                    }else{
                        ((c__w_lanvifen) this.Parent.Parent.Parent).mle_msg.Text += Retour.sErreur + "\r\n";
                    }

                    // The handler returns 0 whatever the request's outcome, so callers cannot tell
                    // success from failure by this value.
                    return 0;
                }

                #endregion Events

                /// <summary>
                /// Sets the same values as the attribute, plus character set, pitch and family,
                /// then attaches clicked to ClickedEvent.
                /// </summary>
                private void _init() {
                    this.X = new PBInt(41);
                    this.Y = new PBInt(332);
                    this.Width = new PBInt(471);
                    this.Height = new PBInt(96);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.Text = new PBString("Assurabilité Async");
                    // _init is called only from the constructor, so each button instance attaches
                    // the handler once and a click runs it a single time.
                    this.ClickedEvent += new PBM_EventHandler(this.clicked);

                    // OnInitialUpdate is called last, after every property and the event handler
                    // are in place.
                    this.OnInitialUpdate();
                }

                /// <summary>
                /// Construction does all setup through _init. No other state is prepared before the
                /// first click.
                /// </summary>
                public c__cb_4() {
                    this._init();
                }
            }

            #endregion WinControl:cb_4

            #endregion Controls and Control Arrays
        }

        #endregion UserObject:tp_ass
    }

    #endregion WinControl:tab_m

    #endregion Custom Controls
}
