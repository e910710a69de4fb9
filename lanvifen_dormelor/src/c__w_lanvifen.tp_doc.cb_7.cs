/*
 * Lists the downloadable documents for the credentials and organisation details entered in the
 * window's form, when the user clicks the "Liste documents" button on the documents tab page. The
 * click handler commits pending edits in dw_1, reads eleven string columns from its first row, and
 * passes them to Téléchargement.ListeDocumentsTéléchargeables. It then writes a header and either
 * the service's response or its error text into the mle_msg box. dw_1 and mle_msg belong to the
 * enclosing window, which the handler reaches three parents up: button, tab page, tab, window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using LanviFen.Client.MELRALOR;
using LanviFen.Client.MELRALOR.Model;

public partial class c__w_lanvifen : PBWindow {
	public partial class c__tab_m : PBTab {
		public partial class c__tp_doc : PBUserObject {
            /// <summary>
            /// These design-time values match the ones _init assigns at run time, so a change to
            /// position, size or caption needs to be made in both places.
            /// </summary>
            [PBFieldInfoCollection(
				"X", 50, typeof(PBInt),
				"Y", 220, typeof(PBInt),
				"Width", 471, typeof(PBInt),
				"Height", 96, typeof(PBInt),
				"TabOrder", 10, typeof(PBInt),
				"TextSize", -8, typeof(PBInt),
				"Weight", 400, typeof(PBInt),
				"FaceName", "MS Sans Serif", typeof(PBString),
				"Text", "Liste documents", typeof(PBString))]

			public class c__cb_7 : PBCommandButton {
                /// <summary>
                /// Returns 0 whether or not the call succeeded; the outcome is reported only
                /// through mle_msg.
                /// </summary>
                [PBEvent("clicked"), PBEventToken(Sybase.PowerBuilder.PBEventTokens.Clicked)]
				public override PBLong clicked() {
					PBString ls_login = PBString.DefaultValue;
					PBString ls_pass = PBString.DefaultValue;
					PBString ls_xkms2 = PBString.DefaultValue;
					PBString ls_wseasync = PBString.DefaultValue;
					PBString ls_nihii = PBString.DefaultValue;
					PBString ls_organisation = PBString.DefaultValue;
					PBString ls_mandate = PBString.DefaultValue;
					PBString ls_orgtype = PBString.DefaultValue;
					PBString ls_orgsoustype = PBString.DefaultValue;
					PBString ls_mandtype = PBString.DefaultValue;
					PBString ls_mandsoustype = PBString.DefaultValue;
					Téléchargement.RetourListeTéléchargement stru_retour;
					PBLong li_NumDoc = PBLong.DefaultValue;
					
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)Parent.Parent.Parent).dw_1.AcceptText();
					// Each of these reads takes the named column at row 1 of dw_1 through the
					// DataWindow Object indexer, so dw_1 needs at least one row holding these
					// columns.
					ls_login = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_pass = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_xkms2 = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_wseasync = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("wseasync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_nihii = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("nihii"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_organisation = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("organisation"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_mandate = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandate"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_orgtype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("orgtype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_orgsoustype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("orgsoustype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_mandtype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandtype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					ls_mandsoustype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandsoustype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[] {new PBInt((int)1)}), PBBoolean.True];
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = new PBString("LISTE DOCUMENTS TELECHARGEABLES") + new PBString(" : ") + new PBString("\r\n");
					// The arguments are passed in a different order from the reads above: orgtype
					// and orgsoustype come before mandate. Keep this order in step with the
					// method's parameters.
					stru_retour = LanviFen.Client.MELRALOR.Model.Téléchargement.ListeDocumentsTéléchargeables((string)ls_login, (string)ls_pass, (string)ls_xkms2, (string)ls_wseasync, (string)ls_nihii, (string)ls_organisation, (string)ls_orgtype, (string)ls_orgsoustype, (string)ls_mandate, (string)ls_mandtype, (string)ls_mandsoustype);
					// On success only sReponse is shown and on failure only sErreur, each after
					// its own label.
					if (stru_retour.bEffectue) {
						((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += new PBString("RESPONSE : ") + (PBString)stru_retour.sReponse + new PBString("\r\n");
					} else {
						((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += new PBString("ERREUR : ") + (PBString)stru_retour.sErreur + new PBString("\r\n");
					}
					return new PBLong(0);
				
				}
				
				private void _init() {
					X = new PBInt(50);
					Y = new PBInt(220);
					Width = new PBInt(471);
					Height = new PBInt(96);
					TabOrder = new PBInt(10);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Modern);
					FaceName = new PBString("MS Sans Serif");
					Text = new PBString("Liste documents");
					// Connects the clicked override to the button's click event; without this
					// subscription, clicking the button does nothing.
					this.ClickedEvent += new Sybase.PowerBuilder.PBM_EventHandler(clicked);
					this.OnInitialUpdate();
				}
				
				/// <summary>
				/// All setup is done by _init, which runs each time a button is constructed.
				/// </summary>
				public c__cb_7() {
					_init();
				}
			}
		}
	}
}
