using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using System;
using System.ComponentModel;
using System.Drawing;
using LanviFen.Client.MELRALOR.Model;

/// <summary>
/// Generated Window: w_lanvifen.
/// </summary>
public partial class c__w_lanvifen : PBWindow
{
	/// <summary>
	/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.
	/// </summary>
	public partial class c__tab_m : PBTab
	{
		/// <summary>
		/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
		/// </summary>
		public partial class c__tp_fact : PBUserObject
		{
			/// <summary>
			/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
			/// </summary>
			public partial class c__cb_10 : PBCommandButton
			{
				/// <summary>
				/// Initialise une nouvelle instance de la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__cb_10"/>.
				/// </summary>
				private void _init()
				{
					// Position and size are in PowerBuilder units, not pixels, like the other
					// controls on this page.
					this.X = new PBInt(2139);
					this.Y = new PBInt(48);
					this.Width = new PBInt(119);
					this.Height = new PBInt(76);
					this.TabOrder = new PBInt(20);
					// A negative TextSize sets the font height in points, here 8.
					this.TextSize = new PBInt(-8);
					// Weight 700 makes this small button's caption bold. The other controls on
					// this page use 400.
					this.Weight = new PBInt(700);
					this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					this.FaceName = new PBString(@"MS Sans Serif");
					this.Text = new PBString(@"...");
					// Clicks on this button go to its clicked handler, which is defined outside
					// this class.
					this.ClickedEvent += this.clicked;
					OnInitialUpdate();
				} // _init
				
				/// <summary>
				/// Initialise la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__cb_10"/>.
				/// </summary>
				public c__cb_10()
				{
					_init();
				} // C__cb_10
			} // c__cb_10

			/// <summary>
			/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
			/// </summary>
			[PBFieldInfoCollection(
			"X", 462, typeof(PBInt),
			"Y", 156, typeof(PBInt),
			"Width", 96, typeof(PBInt),
			"Height", 80, typeof(PBInt),
			"TabOrder", 20, typeof(PBInt),
			"TextSize", -8, typeof(PBInt),
			"Weight", 400, typeof(PBInt),
			"FaceName", "MS Sans Serif", typeof(PBString),
			"TextColor", 33554432, typeof(PBLong),
			"Text", "1", typeof(PBString))]
			public class c__sle_union : PBSingleLineEdit
			{
				/// <summary>
				/// Initialise une nouvelle instance de la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__sle_union"/>.
				/// </summary>
				private void _init()
				{
					// Shares row Y 156 height range with the "Union nationale" label at X 55, and
					// sits at the same X 462 as the file box.
					this.X = new PBInt(462);
					this.Y = new PBInt(156);
					this.Width = new PBInt(96);
					this.Height = new PBInt(80);
					this.TabOrder = new PBInt(20);
					this.TextSize = new PBInt(-8);
					this.Weight = new PBInt(400);
					this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					this.FaceName = new PBString(@"MS Sans Serif");
					this.TextColor = new PBLong(33554432);
					// Default union code shown when the page opens. The send uses whatever text
					// the box holds at click time.
					this.Text = new PBString(@"1");
					this.BorderStyle = new PBBorderStyleValue(PBBorderStyle.Styleraised);
					OnInitialUpdate();
				} // _init
				
				/// <summary>
				/// Initialise la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__sle_union"/>.
				/// </summary>
				public c__sle_union()
				{
					_init();
				} // C__sle_union
			} // c__sle_union

			/// <summary>
			/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
			/// </summary>
			[PBFieldInfoCollection(
			"X", 55, typeof(PBInt),
			"Y", 172, typeof(PBInt),
			"Width", 393, typeof(PBInt),
			"Height", 60, typeof(PBInt),
			"TextSize", -8, typeof(PBInt),
			"Weight", 400, typeof(PBInt),
			"FaceName", "MS Sans Serif", typeof(PBString),
			"TextColor", 33554432, typeof(PBLong),
			"BackColor", 67108864, typeof(PBLong),
			"Text", "Union nationale", typeof(PBString),
			"FocusRectangle", false, typeof(PBBoolean))]
			public class c__st_6 : PBStaticText
			{
				/// <summary>
				/// Initialise une nouvelle instance de la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__st_6"/>.
				/// </summary>
				private void _init()
				{
					// Label for sle_union, placed left of it on the same line.
					this.X = new PBInt(55);
					this.Y = new PBInt(172);
					this.Width = new PBInt(393);
					this.Height = new PBInt(60);
					this.TextSize = new PBInt(-8);
					this.Weight = new PBInt(400);
					this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					this.FaceName = new PBString(@"MS Sans Serif");
					this.TextColor = new PBLong(33554432);
					this.BackColor = new PBLong(67108864);
					this.Text = new PBString(@"Union nationale");
					FocusRectangle = new PBBoolean(false);
					OnInitialUpdate();
				} // _init
				
				/// <summary>
				/// Initialise la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__st_6"/>.
				/// </summary>
				public c__st_6()
				{
					_init();
				} // C__st_6
			} // c__st_6

			/// <summary>
			/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
			/// </summary>
			[PBFieldInfoCollection(
			"X", 55, typeof(PBInt),
			"Y", 280, typeof(PBInt),
			"Width", 494, typeof(PBInt),
			"Height", 96, typeof(PBInt),
			"TabOrder", 10, typeof(PBInt),
			"TextSize", -8, typeof(PBInt),
			"Weight", 400, typeof(PBInt),
			"FaceName", "MS Sans Serif", typeof(PBString),
			"Text", "Envoyer facturation", typeof(PBString))]
			public class c__cb_9 : PBCommandButton
			{
				/// <summary>
				/// clicked
				/// </summary>
				[PBEvent("clicked")]
				[PBEventToken(PBEventTokens.Application)]
				public override PBLong clicked()
				{
					// All settings start as default values and are filled from dw_1 and the tab
					// page below.
					PBString login = PBString.DefaultValue;
					PBString pass = PBString.DefaultValue;
					PBString xkms2 = PBString.DefaultValue;
					PBString wseasync = PBString.DefaultValue;
					PBString nihii = PBString.DefaultValue;
					PBString organisation = PBString.DefaultValue;
					PBString mandate = PBString.DefaultValue;
					PBString orgtype = PBString.DefaultValue;
					PBString orgsoustype = PBString.DefaultValue;
					PBString mandtype = PBString.DefaultValue;
					PBString mandsoustype = PBString.DefaultValue;
					PBString sUnion = PBString.DefaultValue;
					PBString sFichier = PBString.DefaultValue;
					PBBoolean bTest = PBBoolean.DefaultValue;
					// This instance is only a placeholder. It is replaced by the result of the
					// send call.
					Facturation.RetourFacturation Resultat =  new Facturation.RetourFacturation();
					PBLong lRetour = PBLong.DefaultValue;
					
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)Parent.Parent.Parent).dw_1.AcceptText();
					// Each setting is read from row 1 of dw_1, so the form must hold at least one
					// row. Parent.Parent.Parent walks button, tab page, tab, window. Moving the
					// button to another container breaks this cast.
					login = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["login", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					pass = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["pass", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					xkms2 = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["xkms2", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					wseasync = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["wseasync", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					nihii = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["nihii", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					organisation = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["organisation", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					mandate = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["mandate", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					orgtype = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["orgtype", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					orgsoustype = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["orgsoustype", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					mandtype = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["mandtype", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					mandsoustype = (PBString) ((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object["mandsoustype", 1u, new PBUnboundedLongArray(new PBLong[1] {
						new PBInt(1)}), PBBoolean.True];
					// The union code is taken as typed, defaulting to "1", and passed on as text
					// with no check here.
					sUnion = ((c__w_lanvifen.c__tab_m.c__tp_fact)Parent).sle_union.Text;
					// The file path is passed exactly as entered in sle_file. Its default text is
					// a folder path ending in a backslash.
					sFichier = ((c__w_lanvifen.c__tab_m.c__tp_fact)Parent).sle_file.Text;
					// Every click sends in test mode. No control on this page changes the
					// flag.
					bTest = new PBBoolean(true);
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = new PBString("ENVOI FACTURATION ") + sFichier + new PBString(" : ") + new PBString("\r\n");
					// The call takes all thirteen settings plus the test flag, and the
					// handler waits for its result before writing to the log. The window stays
					// busy until the union replies or the call fails. Argument order matters:
					// orgtype and orgsoustype come before mandate here, not in the order the
					// fields were read.
					Resultat = Facturation.ExecuterEnvoiFactureASync(login, pass, xkms2, wseasync, nihii, organisation, orgtype, orgsoustype, mandate, mandtype, mandsoustype, sUnion, sFichier, bTest);
					// bEffectue alone decides what is shown. On success only sReponse is appended,
					// otherwise only sErreur, never both.
					if (Resultat.bEffectue) {
						((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += new PBString("RESPONSE : ") + (PBString) Resultat.sReponse + new PBString("\r\n");
					}
					else {
						((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text += new PBString("ERREUR : ") + (PBString) Resultat.sErreur + new PBString("\r\n");
					}
					// Always returns 0, whatever the send outcome. The outcome is reported only
					// through mle_msg.
					return new PBLong(0);
				} // clicked
				
				/// <summary>
				/// Initialise une nouvelle instance de la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__cb_9"/>.
				/// </summary>
				private void _init()
				{
					// The send button has TabOrder 10, the same as sle_file, so the tab sequence
					// between them depends on control order.
					this.X = new PBInt(55);
					this.Y = new PBInt(280);
					this.Width = new PBInt(494);
					this.Height = new PBInt(96);
					this.TabOrder = new PBInt(10);
					this.TextSize = new PBInt(-8);
					this.Weight = new PBInt(400);
					this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					this.FaceName = new PBString(@"MS Sans Serif");
					this.Text = new PBString(@"Envoyer facturation");
					// Wires the send handler. Without this line the button shows but does nothing.
					this.ClickedEvent += this.clicked;
					OnInitialUpdate();
				} // _init
				
				/// <summary>
				/// Initialise la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__cb_9"/>.
				/// </summary>
				public c__cb_9()
				{
					_init();
				} // C__cb_9
			} // c__cb_9

			/// <summary>
			/// Possède un champ Ctrl de la classe w_lanvifen.c__tab_m.c__tp_fact.
			/// </summary>
			[PBFieldInfoCollection(
			"X", 462, typeof(PBInt),
			"Y", 48, typeof(PBInt),
			"Width", 1659, typeof(PBInt),
			"Height", 80, typeof(PBInt),
			"TabOrder", 10, typeof(PBInt),
			"TextSize", -8, typeof(PBInt),
			"Weight", 400, typeof(PBInt),
			"FaceName", "MS Sans Serif", typeof(PBString),
			"TextColor", 33554432, typeof(PBLong),
			"Text", @"C:\MYCN4DORMELOR\Demo\", typeof(PBString))]
			public class c__sle_file : PBSingleLineEdit
			{
				/// <summary>
				/// Initialise une nouvelle instance de la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__sle_file"/>.
				/// </summary>
				private void _init()
				{
					// The file box spans X 462 to 2121. The "..." button starts at 2139, just to
					// its right.
					this.X = new PBInt(462);
					this.Y = new PBInt(48);
					this.Width = new PBInt(1659);
					this.Height = new PBInt(80);
					this.TabOrder = new PBInt(10);
					this.TextSize = new PBInt(-8);
					this.Weight = new PBInt(400);
					this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					this.FaceName = new PBString(@"MS Sans Serif");
					this.TextColor = new PBLong(33554432);
					// Initial path offered to the user. It can be edited before sending.
					this.Text = new PBString(@"C:\MYCN4DORMELOR\Demo\");
					this.BorderStyle = new PBBorderStyleValue(PBBorderStyle.Styleraised);
					OnInitialUpdate();
				} // _init
				
				/// <summary>
				/// Initialise la classe <see cref="c__w_lanvifen.c__tab_m.c__tp_fact.c__sle_file"/>.
				/// </summary>
				public c__sle_file()
				{
					_init();
				} // C__sle_file
			} // c__sle_file
		} // c__tp_fact
	} // c__tab_m
} // c__w_lanvifen
