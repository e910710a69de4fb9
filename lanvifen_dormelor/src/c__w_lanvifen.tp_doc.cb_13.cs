/*
 * Downloads one document in FLAT form when the button is clicked. The clicked handler reads
 * credential, identity and mandate values from row 1 of the window's dw_1, and takes the document
 * number from the tab page's sle_doc box. It passes them all to
 * Téléchargement.TelechargerDocumentFlatAsync and writes a header plus the response or error text
 * into the window's mle_msg. The window is reached as this.Parent.Parent.Parent (button, then
 * tp_doc, then tab_m, then the window), so moving the button to another container breaks every
 * cast.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using LanviFen.Client.MELRALOR.Model;


    public partial class c__w_lanvifen : PBWindow
    {
        public partial class c__tab_m : PBTab
        {
            public partial class c__tp_doc : PBUserObject
            {
                /// <summary>
                /// These design values match the ones assigned in the constructor, so a layout or
                /// caption change has to be made in both places.
                /// </summary>
                [PBFieldInfoCollection(new object[] {"X", 1879, typeof(PBInt), "Y", 32, typeof(PBInt), "Width", 713, typeof(PBInt), "Height", 96, typeof(PBInt), "TabOrder", 30, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "Text", "Télécharger document (FLAT)", typeof(PBString)})]
                public class c__cb_13 : PBCommandButton
                {
                    // The constructor attaches this method to ClickedEvent, and that is how a
                    // click reaches it.
                    [PBEventToken(PBEventTokens.clicked)]
                    [PBEvent("clicked")]
                    public override PBLong clicked()
                    {
                        PBString lsLogin = PBString.DefaultValue;
                        PBString lsPass = PBString.DefaultValue;
                        PBString lsXKMS = PBString.DefaultValue;
                        PBString lsWSSE = PBString.DefaultValue;
                        PBString lsNihiiValue = PBString.DefaultValue;
                        PBString lsOrgValue = PBString.DefaultValue;
                        PBString lsMandValue = PBString.DefaultValue;
                        PBString lsOrgType = PBString.DefaultValue;
                        PBString lsOrgSouType = PBString.DefaultValue;
                        PBString lsMandType = PBString.DefaultValue;
                        PBString lsMandSousType = PBString.DefaultValue;
                        PBString lsNumDoc = PBString.DefaultValue;
                        Téléchargement.RetourTéléchargement lretCom = default(Téléchargement.RetourTéléchargement);
                        PBLong li_Len = PBLong.DefaultValue;
                        // The hourglass is shown before the reads and the remote call, which can
                        // take a noticeable time.
                        PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));

                        ((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.AcceptText();

                        // Each read follows this pattern: the column name, then fixed buffer, row
                        // and flag arguments that select row 1. Only the column name changes from
                        // one read to the next.
                        lsLogin = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("login"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsPass = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("pass"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        // Column "xkms2" fills lsXKMS and column "wseasync" fills lsWSSE, so the
                        // column names and variable names differ here.
                        lsXKMS = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("xkms2"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsWSSE = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("wseasync"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsNihiiValue = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("nihii"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsOrgValue = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("organisation"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        // Values are read in the order organisation then mandate. The call below
                        // takes the three organisation values first and the three mandate values
                        // after them.
                        lsMandValue = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("mandate"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);


                        lsOrgType = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("orgtype"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsOrgSouType = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("orgsoustype"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsMandType = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("mandtype"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        lsMandSousType = (PBString)(((PBExtObject)(((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object))[new PBString("mandsoustype"), new PBUInt(1), new PBUnboundedLongArray(new PBLong[] {new PBLong(1)}), PBBoolean.True]);

                        // The document number is taken as is from the tab page's text box. An
                        // empty box is passed on unchanged.
                        lsNumDoc = ((c__w_lanvifen.c__tab_m.c__tp_doc)this.Parent).sle_doc.Text;


                        PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));

                        ((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = new PBString("TELECHARGER DOCUMENT FLAT N° ") + lsNumDoc + new PBString(" : ") + new PBString("\r\n");

                        // The call returns its result directly, so the handler waits here until
                        // the download finishes. Arguments are positional strings: login, pass,
                        // xkms, wsse, nihii, then organisation value, type and subtype, then
                        // mandate value, type and subtype, then the document number.
                        lretCom = LanviFen.Client.MELRALOR.Model.Téléchargement.TelechargerDocumentFlatAsync((string)lsLogin, (string)lsPass, (string)lsXKMS, (string)lsWSSE, (string)lsNihiiValue, (string)lsOrgValue, (string)lsOrgType, (string)lsOrgSouType, (string)lsMandValue, (string)lsMandType, (string)lsMandSousType, (string)lsNumDoc);

                        // bEffectue chooses the branch: sReponse is shown on success and sErreur
                        // otherwise, so only one of them is displayed per click.
                        if (lretCom.bEffectue)
                        {
                            ((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += new PBString("RESPONSE : ") + (PBString)lretCom.sReponse + new PBString("\r\n");
                        }
                        else
                        {
                            ((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += new PBString("ERREUR : ") + (PBString)lretCom.sErreur + new PBString("\r\n");
                        }

                        // The handler returns 0 on both paths; the outcome shows only in mle_msg.
                        return new PBLong(0);
                    }

                    // The constructor sets geometry and font in design units and registers the
                    // click handler.
                    public c__cb_13()
                    {
                        // cb_13
                        this.X = new PBInt(1879);
                        this.Y = new PBInt(32);
                        this.Width = new PBInt(713);
                        this.Height = new PBInt(96);
                        this.TabOrder = new PBInt(30);
                        // A negative TextSize is the PowerBuilder convention for a size in points,
                        // here 8.
                        this.TextSize = new PBInt(-8);
                        this.Weight = new PBInt(400);
                        this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                        this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                        this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                        this.FaceName = new PBString("MS Sans Serif");
                        this.Text = new PBString("Télécharger document (FLAT)");
                        // Without this line a click would not run clicked.
                        this.ClickedEvent += new PBM_EventHandler(clicked);
                        // OnInitialUpdate is called last, after every property and the handler are
                        // in place.
                        this.OnInitialUpdate();
                    }
                }
            }
        }
    }
