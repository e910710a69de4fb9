/*
 * Adds two pages to the main window's tab control. On the document page, the status button reads
 * eleven values from row 1 of the window's dw_1, plus the document number typed in sle_doc. It
 * passes all twelve to Téléchargement.VérifierStatutDocument and writes the outcome into the
 * window's mle_msg. On the billing page, create builds six child controls and destroy releases
 * them, and its "..." button copies the results of a file-open dialog into two text fields.
 * Controls find the window through this.Parent.Parent.Parent and their own tab page through
 * this.Parent, so they depend on this exact nesting.
 */
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using LanviFen.Client.MELRALOR.Model;

public partial class c__w_lanvifen : PBWindow
{
	public partial class c__tab_m : PBTab
	{
		public partial class c__tp_doc : PBUserObject
		{
			/// <summary>
			/// The name, value and type triples repeat the design values that _init assigns at
			/// construction, so a layout change has to be made in both places.
			/// </summary>
			[PBFieldInfoCollection(new object[] {
				"X", 645, typeof(PBInt),
				"Y", 32, typeof(PBInt),
				"Width", 471, typeof(PBInt),
				"Height", 96, typeof(PBInt),
				"TabOrder", 10, typeof(PBInt),
				"TextSize", -8, typeof(PBInt),
				"Weight", 400, typeof(PBInt),
				"FaceName", @"MS Sans Serif", typeof(PBString),
				"Text", @"Statut document", typeof(PBString)})]
			public class c__cb_5 : PBCommandButton
			{
				// The pbm_bnclicked token binds this override to the native button-click message.
				[PBEventToken(PBEventTokens.pbm_bnclicked)]
				[PBEvent(@"clicked")]
				public override PBLong clicked()
				{
					// Each of these locals receives one dw_1 column or the document number and is
					// then passed, in a fixed position, to VérifierStatutDocument.
					PBString psXKMS_ID;

					PBString psPass;

					PBString psEAS;

					PBString psNIHII;

					PBString psOrganisation;

					PBString psOrgType;

					PBString psOrgSousType;

					PBString psMandat;

					PBString psManType;

					PBString psManSousType;

					PBString psNodoc;

					PBDWObject doo_dw_1;

					PBString ls_column;

					PBString psLogin;

					Téléchargement.RetourStatutDuFicher rc;

					// The hourglass pointer stays up while the values are read and the remote
					// status call runs.
					Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.AcceptText();
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("login");
					// Every setting is read from row 1 of dw_1 only, as the original value (last
					// argument True) rather than the edited buffer. The "login" column goes into
					// psLogin, which is passed as the first argument to VérifierStatutDocument.
					psLogin = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					// The same read pattern repeats for each column: the Object is fetched again,
					// the column name is set, and row 1 is read as a string.
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("pass");
					psPass = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("xkms2");
					psXKMS_ID = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("wseasync");
					psEAS = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("nihii");
					psNIHII = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("organisation");
					psOrganisation = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("mandate");
					psMandat = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("orgtype");
					psOrgType = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("orgsoustype");
					psOrgSousType = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("mandtype");
					psManType = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					doo_dw_1 = ((c__w_lanvifen) (this.Parent.Parent.Parent)).dw_1.Object;
					ls_column = new PBString("mandsoustype");
					psManSousType = (PBString) (((PBExtObject) (doo_dw_1))[ls_column, new PBUInt(1), new PBUnboundedLongArray(new PBLong[] { (PBLong) (new PBInt(1)) }), PBBoolean.True]);
					// The document number comes from the sibling sle_doc on this tab page, so its
					// current text, including the design default, is what gets checked.
					psNodoc = ((c__w_lanvifen.c__tab_m.c__tp_doc) (this.Parent)).sle_doc.Text;
					Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen) (this.Parent.Parent.Parent)).mle_msg.Text = new PBString("STATUT DOCUMENT N° ") + psNodoc + new PBString(" : ") + new PBString("\r\n");
					// The argument order must match VérifierStatutDocument's parameter order
					// exactly, since all twelve are strings and a swap would not be caught at
					// compile time. Each PBString is converted to a .NET string.
					rc = Téléchargement.VérifierStatutDocument((string) (psLogin), (string) (psPass), (string) (psXKMS_ID), (string) (psEAS), (string) (psNIHII), (string) (psOrganisation), (string) (psOrgType), (string) (psOrgSousType), (string) (psMandat), (string) (psManType), (string) (psManSousType), (string) (psNodoc));
					// bEffectue selects between the two result fields: sReponse is shown on
					// success and sErreur on failure, each followed by a line break.
					if (rc.bEffectue)
					{
						((c__w_lanvifen) (this.Parent.Parent.Parent)).mle_msg.Text += new PBString("RESPONSE : ") + (PBString) (rc.sReponse) + new PBString("\r\n");
					}
					else
					{
						((c__w_lanvifen) (this.Parent.Parent.Parent)).mle_msg.Text += new PBString("ERREUR : ") + (PBString) (rc.sErreur) + new PBString("\r\n");
					}
					// The event always returns 0, whichever branch ran.
					return new PBLong(0);
				}
				// _init sets the same layout and font values as the attribute above.
				void _init()
				{
					X = new PBInt(645);
					Y = new PBInt(32);
					Width = new PBInt(471);
					Height = new PBInt(96);
					TabOrder = new PBInt(10);
					// In PowerBuilder a negative TextSize is a size in points, so -8 means 8-point
					// text.
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = ((PBString) (@"MS Sans Serif"));
					Text = new PBString("Statut document");
					// Subscribing clicked to ClickedEvent is what makes a button press run the
					// status check; OnInitialUpdate is called only after all properties and the
					// handler are in place.
					ClickedEvent += new PBM_EventHandler(clicked);
					OnInitialUpdate();
				}
				public c__cb_5()
				{
					_init();
				}
			}
			/// <summary>
			/// This field holds the document number that the status button sends.
			/// </summary>
			[PBFieldInfoCollection(new object[] {
				"X", 370, typeof(PBInt),
				"Y", 40, typeof(PBInt),
				"Width", 224, typeof(PBInt),
				"Height", 80, typeof(PBInt),
				"TabOrder", 10, typeof(PBInt),
				"TextSize", -8, typeof(PBInt),
				"Weight", 400, typeof(PBInt),
				"FaceName", @"MS Sans Serif", typeof(PBString),
				"TextColor", 33554432, typeof(PBLong),
				"Text", @"10762", typeof(PBString)})]
			public class c__sle_doc : PBSingleLineEdit
			{
				void _init()
				{
					X = new PBInt(370);
					Y = new PBInt(40);
					Width = new PBInt(224);
					Height = new PBInt(80);
					TabOrder = new PBInt(10);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = ((PBString) (@"MS Sans Serif"));
					TextColor = new PBLong(33554432);
					// The initial text is the document number used if the user clicks without
					// editing the field.
					Text = new PBString("10762");
					// StyleLowered gives the field a sunken border, marking it as an input.
					BorderStyle = new PBBorderStyleValue(PBBorderStyle.StyleLowered);
					OnInitialUpdate();
				}
				public c__sle_doc()
				{
					_init();
				}
			}
			/// <summary>
			/// This static label sits to the left of sle_doc (X 50 against 370) and takes no input,
			/// so it has no TabOrder.
			/// </summary>
			[PBFieldInfoCollection(new object[] {
				"X", 50, typeof(PBInt),
				"Y", 48, typeof(PBInt),
				"Width", 302, typeof(PBInt),
				"Height", 60, typeof(PBInt),
				"TextSize", -8, typeof(PBInt),
				"Weight", 400, typeof(PBInt),
				"FaceName", @"MS Sans Serif", typeof(PBString),
				"TextColor", 33554432, typeof(PBLong),
				"BackColor", 67108864, typeof(PBLong),
				"Text", @"N° Document", typeof(PBString),
				"FocusRectangle", false, typeof(PBBoolean)})]
			public class c__st_4 : PBStaticText
			{
				void _init()
				{
					X = new PBInt(50);
					Y = new PBInt(48);
					Width = new PBInt(302);
					Height = new PBInt(60);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = ((PBString) (@"MS Sans Serif"));
					TextColor = new PBLong(33554432);
					BackColor = new PBLong(67108864);
					Text = new PBString("N° Document");
					// Turning FocusRectangle off keeps a dotted focus outline from being drawn
					// around the label.
					FocusRectangle = new PBBoolean(false);
					OnInitialUpdate();
				}
				public c__st_4()
				{
					_init();
				}
			}
		}
		[PBFieldInfoCollection(new object[] {
			"X", 18, typeof(PBInt),
			"Y", 100, typeof(PBInt),
			"Width", 2926, typeof(PBInt),
			"Height", 572, typeof(PBInt),
			"BackColor", 67108864, typeof(PBLong),
			"Text", @"Facturation", typeof(PBString),
			"TabTextColor", 33554432, typeof(PBLong),
			"PictureMaskColor", 536870912, typeof(PBLong)})]
		public partial class c__tp_fact : PBUserObject
		{
			// The six children are instantiated by class name with this page as parent.
			[PBEvent(@"create")]
			public override void create()
			{
				cb_10 = (c__cb_10) (this.CreateInstance(this, @"c__cb_10"));
				sle_union = (c__sle_union) (this.CreateInstance(this, @"c__sle_union"));
				st_6 = (c__st_6) (this.CreateInstance(this, @"c__st_6"));
				cb_9 = (c__cb_9) (this.CreateInstance(this, @"c__cb_9"));
				sle_file = (c__sle_file) (this.CreateInstance(this, @"c__sle_file"));
				st_5 = (c__st_5) (this.CreateInstance(this, @"c__st_5"));
				// The Control array is 1-based with bounds 1 to 6 and must list every child
				// created above, or that child is not attached to the page.
				Control.AssignFrom(new PBBoundedArray(typeof(PBDragObject), new PBArray.ArrayBounds((new int[] {1, 6})), new PBDragObject[] {
					cb_10,
					sle_union,
					st_6,
					cb_9,
					sle_file,
					st_5}));
			}
			// Each child built in create is released here, so adding a control means updating
			// create, destroy and the Control array together.
			[PBEvent(@"destroy")]
			public override void destroy()
			{
				PBSession.CurrentSession.DestroyObject(cb_10);
				PBSession.CurrentSession.DestroyObject(sle_union);
				PBSession.CurrentSession.DestroyObject(st_6);
				PBSession.CurrentSession.DestroyObject(cb_9);
				PBSession.CurrentSession.DestroyObject(sle_file);
				PBSession.CurrentSession.DestroyObject(st_5);
			}
			// These fields stay null until create runs; cb_10's click handler reaches sle_file and
			// sle_union through them.
			public c__cb_10 cb_10 = null;
			public c__sle_union sle_union = null;
			public c__st_6 st_6 = null;
			public c__cb_9 cb_9 = null;
			public c__sle_file sle_file = null;
			public c__st_5 st_5 = null;
			public c__tp_fact()
			{
				_init();
			}
			// The page's size and tab text are set here, then OnInitialUpdate runs last.
			void _init()
			{
				X = new PBInt(18);
				Y = new PBInt(100);
				Width = new PBInt(2926);
				Height = new PBInt(572);
				BackColor = new PBLong(67108864);
				Text = new PBString("Facturation");
				TabTextColor = new PBLong(33554432);
				PictureMaskColor = new PBLong(536870912);
				OnInitialUpdate();
			}
			[PBFieldInfoCollection(new object[] {
				"X", 2139, typeof(PBInt),
				"Y", 48, typeof(PBInt),
				"Width", 119, typeof(PBInt),
				"Height", 76, typeof(PBInt),
				"TabOrder", 20, typeof(PBInt),
				"TextSize", -8, typeof(PBInt),
				"Weight", 700, typeof(PBInt),
				"FaceName", @"MS Sans Serif", typeof(PBString),
				"Text", @"...", typeof(PBString)})]
			public partial class c__cb_10 : PBCommandButton
			{
				[PBEvent(@"clicked")]
				[PBEventToken(PBEventTokens.pbm_bnclicked)]
				public override PBLong clicked()
				{
					// Both locals start at the PBString default and are filled through the ref
					// arguments of GetFileOpenName.
					PBString ls_initfile = PBString.DefaultValue;

					PBString ls_dirname = PBString.DefaultValue;

					PBInt li_rc;

					// The filter string pairs a description with a pattern, separated by a comma,
					// so every file type is offered.
					li_rc = Sybase.PowerBuilder.Win.PBSystemFunctions.GetFileOpenName(new PBString("Fichier facturation"), ref ls_initfile, ref ls_dirname, new PBString("*.*"), new PBString("Tous les fichiers (*.*),*.*"));
					// Only a return of 1 updates the fields; any other result leaves both text
					// fields as they were.
					if (li_rc == new PBInt(1))
					{
						((c__w_lanvifen.c__tab_m.c__tp_fact) (this.Parent)).sle_file.Text = ls_initfile;
						((c__w_lanvifen.c__tab_m.c__tp_fact) (this.Parent)).sle_union.Text = Sybase.PowerBuilder.PBSystemFunctions.Left(ls_dirname, (PBLong) (new PBInt(1)));
					}
					// The handler returns 0 whether or not the dialog produced a file.
					return new PBLong(0);
				}
			}
		}
	}
}
