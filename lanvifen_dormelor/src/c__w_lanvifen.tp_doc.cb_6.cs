/*
 * Handles the click of a button on the document tab page by downloading an XML document through
 * the `Téléchargement` web-service client. It commits and reads the connection and mandate
 * settings from the window's `dw_1`, and takes the document id from the tab page's `sle_doc`. It
 * makes the call and writes a header plus either the response or the error into the window's
 * `mle_msg`.
 */
using System;
using System.ComponentModel;

using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;

using LanviFen.Client.MELRALOR.Model;

	public partial class c__w_lanvifen : PBWindow {
		public partial class c__tab_m : PBTab {
			public partial class c__tp_doc : PBUserObject {
				[PBFieldInfoCollectionAttribute(new object[] { "X", 1152, typeof(PBInt), "Y", 32, typeof(PBInt), "Width", 699, typeof(PBInt), "Height", 96, typeof(PBInt), "TabOrder", 20, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "Text", "Télécharger document (XML)", typeof(PBString) })]
				public class c__cb_6 : PBCommandButton {
					[PBEventTokenAttribute(PBEventTokens.Clicked)]
					[PBEventAttribute("clicked")]
					public override PBLong clicked() {
						PBString sEntrepriseLANVIFEN = PBString.DefaultValue;
						PBString sMotdepasseLANVIFEN = PBString.DefaultValue;
						PBString sAdrXKMS2 = PBString.DefaultValue;
						PBString sWSEURL = PBString.DefaultValue;
						PBString sNihiiprof = PBString.DefaultValue;
						PBString sOrganisation = PBString.DefaultValue;
						PBString sMandate = PBString.DefaultValue;
						PBString sOrgType = PBString.DefaultValue;
						PBString sOrgSousType = PBString.DefaultValue;
						PBString sMandType = PBString.DefaultValue;
						PBString sMandSousType = PBString.DefaultValue;

						PBString sIDDoc = PBString.DefaultValue;
						Téléchargement.RetourTéléchargement sRetour;
						PBLong LiLigne = PBLong.DefaultValue;

						PBSystemFunctions.SetPointer(PBPointers.HourGlass);

						((c__w_lanvifen)Parent.Parent.Parent).dw_1.AcceptText();
						// `Parent.Parent.Parent` climbs button, tab page, tab, then window; the
						// cast holds only while the button stays nested this way.
						sEntrepriseLANVIFEN = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["login"
							, (PBUInt)1, 1, true];
						sMotdepasseLANVIFEN = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["pass"
							, (PBUInt)1, 1, true];
						sAdrXKMS2 = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))[
							"xkms2", (PBUInt)1, 1, true];
						sWSEURL = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["wseasync", (PBUInt)1, 1, true];
						sNihiiprof = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["nihii", (PBUInt)1, 1, true];
						sOrganisation = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["organisation",
							(PBUInt)1, 1, true];
						sMandate = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["mandate", (PBUInt)1,
							1, true];
						sOrgType = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["orgtype", (PBUInt)1,
							1, true];
						sOrgSousType = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["orgsoustype",
							(PBUInt)1, 1, true];
						sMandType = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["mandtype", (PBUInt)1,
							1, true];
						sMandSousType = (PBString)((PBExtObject)(((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object))["mandsoustype",
							(PBUInt)1, 1, true];
						// The document id comes from the sibling text box, unchecked, so an empty
						// box is sent as is.
						sIDDoc = ((c__tp_doc)Parent).sle_doc.Text;

						// Appel du WEB SERVICE
						PBSystemFunctions.SetPointer(PBPointers.HourGlass);
						((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = (PBString)("TELECHARGER DOCUMENT XML N° ")
							+ sIDDoc + (PBString)(" : ") + (PBString)("\r\n");
						// Arguments are passed in a different order from the reads above:
						// organisation, orgtype and orgsoustype precede mandate.
						sRetour = LanviFen.Client.MELRALOR.Model.Téléchargement.TelechargerDocumentAsync((string)sEntrepriseLANVIFEN
							, (string)sMotdepasseLANVIFEN, (string)sAdrXKMS2, (string)sWSEURL, (string)sNihiiprof
							, (string)sOrganisation, (string)sOrgType, (string)sOrgSousType, (string)sMandate, (string)sMandType
							, (string)sMandSousType, (string)sIDDoc);
						// `bEffectue` selects which text is appended: `sReponse` on success,
						// `sErreur` otherwise.
						if(sRetour.bEffectue) {
							((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += (PBString)("RESPONSE : ") + (PBString)sRetour.sReponse
								+ (PBString)("\r\n");
						} else {
							((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += (PBString)("ERREUR : ") + (PBString)sRetour.sErreur + (PBString)("\r\n");
						}
						// The return value is the same in both branches; the outcome is reported
						// only through `mle_msg`.
						return 0;
					}

					// Applies the same layout and caption as the field attribute on the class,
					// then wires `clicked` to the click event before `OnInitialUpdate` runs.
					void _init() {
						X = 1152;
						Y = 32;
						Width = 699;
						Height = 96;
						TabOrder = 20;
						// A negative PowerBuilder text size is a size in points, here 8.
						TextSize = -8;
						Weight = 400;
						FontCharSet = PBFontCharSet.Ansi;
						FontPitch = PBFontPitch.Variable;
						FontFamily = PBFontFamily.Swiss;
						FaceName = "MS Sans Serif";
						Text = "Télécharger document (XML)";
						ClickedEvent += this.clicked;
						OnInitialUpdate();
					}

					public c__cb_6() {
						_init();
					}
				}
			}
		}
	}
