public partial class c__w_lanvifen : Sybase.PowerBuilder.Win.PBWindow
{
	public partial class c__tab_m : Sybase.PowerBuilder.Win.PBTab
	{
		public partial class c__tp_ass : Sybase.PowerBuilder.Win.PBUserObject
		{
			[Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new object[] {
				"X",41,typeof(Sybase.PowerBuilder.PBInt),
				"Y",200,typeof(Sybase.PowerBuilder.PBInt),
				"Width",471,typeof(Sybase.PowerBuilder.PBInt),
				"Height",96,typeof(Sybase.PowerBuilder.PBInt),
				"TextSize",-8,typeof(Sybase.PowerBuilder.PBInt),
				"Weight",400,typeof(Sybase.PowerBuilder.PBInt),
				"FaceName","MS Sans Serif",typeof(Sybase.PowerBuilder.PBString),
				"Text","Assurabilité Sync",typeof(Sybase.PowerBuilder.PBString)})]
			public class c__cb_3 : Sybase.PowerBuilder.Win.PBCommandButton
			{
				[Sybase.PowerBuilder.PBEventTokenAttribute(Sybase.PowerBuilder.PBEventTokens.pbm_bnclicked)]
				[Sybase.PowerBuilder.PBEventAttribute("clicked")]
				public override Sybase.PowerBuilder.PBLong clicked()
				{
					LanviFen.Client.MELRALOR.Model.Assurabilité.RetourAssurabilité lstr_Retour = default(LanviFen.Client.MELRALOR.Model.Assurabilité.RetourAssurabilité);
					Sybase.PowerBuilder.PBString ic_login = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_pwd = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_xkms2 = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_wsesync = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_nihii = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_organisation = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_mandate = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_orgtype = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_orgsoustype = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_mandtype = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_mandsoustype = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_nat = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_mat = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_mut = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBDateTime ic_datedebut = Sybase.PowerBuilder.PBDateTime.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBDateTime ic_datefin = Sybase.PowerBuilder.PBDateTime.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_ref = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_typedemande = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBString ic_typecontact = Sybase.PowerBuilder.PBString.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBBoolean ic_testflag = Sybase.PowerBuilder.PBBoolean.DefaultValue; // inline conversion added by PowerConvert
					Sybase.PowerBuilder.PBInt li_file = Sybase.PowerBuilder.PBInt.DefaultValue; // inline conversion added by PowerConvert
					
					Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.HourGlass));
					((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.AcceptText();
					// The AcceptText call just above pushes any value still being edited in dw_1
					// into its buffer, so the reads below see it. Each read takes the named column
					// of row 1 only, through the DataWindow's Object indexer, so dw_1 must hold at
					// least one row. The three Parent hops go from this button to tab page
					// c__tp_ass, then the tab control, then the window, so the casts hold only
					// while the button sits at that depth.
					ic_login = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("login"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// Column "pass" feeds ic_pwd. The column name and the local's name differ, so
					// a rename on either side must keep this mapping.
					ic_pwd = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("pass"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// xkms2 and wsesync are read the same way, each taken as a string straight
					// from the row 1 cell.
					ic_xkms2 = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("xkms2"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					ic_wsesync = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("wsesync"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// nihii, organisation and mandate follow. mandate is read here, before
					// orgtype, but the service call below passes it after orgsoustype, so the read
					// order is not the argument order.
					ic_nihii = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("nihii"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					ic_organisation = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("organisation"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					ic_mandate = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("mandate"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// orgtype and orgsoustype are passed right after organisation in the call.
					ic_orgtype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("orgtype"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					ic_orgsoustype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("orgsoustype"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// mandtype and mandsoustype complete the group that the call passes after
					// mandate.
					ic_mandtype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("mandtype"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					ic_mandsoustype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new Sybase.PowerBuilder.PBString("mandsoustype"), new Sybase.PowerBuilder.PBUInt((ushort)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong[] {
						new Sybase.PowerBuilder.PBInt(1)
					}), Sybase.PowerBuilder.PBBoolean.True];
					// These three values come from single-line edits on the parent tab page, not
					// from dw_1. Their text is used exactly as typed, with no check for empty
					// input.
					ic_nat = ((c__tp_ass)this.Parent).sle_nat.Text;
					ic_mat = ((c__tp_ass)this.Parent).sle_mat.Text;
					ic_mut = ((c__tp_ass)this.Parent).sle_mut.Text;
					// The start of the period is a fixed literal date at midnight, the same on
					// every click.
					ic_datedebut = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Date(new Sybase.PowerBuilder.PBString("01/01/2008")), Sybase.PowerBuilder.PBSystemFunctions.Time(new Sybase.PowerBuilder.PBString("00:00:00")));
					// The end of the period is today's date with the time forced to 00:00:00, so
					// the range stops at the start of the current day. For example, a click late
					// in the afternoon still sends midnight of that same day.
					ic_datefin = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Today(), Sybase.PowerBuilder.PBSystemFunctions.Time(new Sybase.PowerBuilder.PBString("00:00:00")));
					// The reference text, request type "2", contact type "1" and a false test flag
					// are fixed here. Changing any of them changes what every click sends.
					ic_ref = new Sybase.PowerBuilder.PBString("TEST DORMELOR");
					ic_typedemande = new Sybase.PowerBuilder.PBString("2");
					ic_typecontact = new Sybase.PowerBuilder.PBString("1");
					ic_testflag = new Sybase.PowerBuilder.PBBoolean(false);
					
					((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = new Sybase.PowerBuilder.PBString("ASSURABILITE SYNC") + new Sybase.PowerBuilder.PBString("\r\n");
					// mle_msg was just reset to a single header line, which discards output from
					// earlier clicks. The call converts every PB value to its .NET type (string,
					// System.DateTime, bool) and keeps the button's script waiting until it
					// returns.
					lstr_Retour = LanviFen.Client.MELRALOR.Model.Assurabilité.ExecuterDemandeAssurabilitéSync((string)ic_login, (string)ic_pwd, (string)ic_xkms2, (string)ic_wsesync, (string)ic_nihii, (string)ic_organisation, (string)ic_orgtype, (string)ic_orgsoustype, (string)ic_mandate, (string)ic_mandtype, (string)ic_mandsoustype, (string)ic_nat, (string)ic_mat, (string)ic_mut, (System.DateTime)ic_datedebut, (System.DateTime)ic_datefin, (string)ic_ref, (string)ic_typedemande, (string)ic_typecontact, (bool)ic_testflag);
					
					// bEffectue chooses the branch. When set, "RESPONSE : " and sReponse are
					// appended and the same text is saved to a file. Otherwise only sErreur is
					// appended to mle_msg, and no file is written.
					if (lstr_Retour.bEffectue) {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = ((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text + new Sybase.PowerBuilder.PBString("RESPONSE : ") + (Sybase.PowerBuilder.PBString)lstr_Retour.sReponse + new Sybase.PowerBuilder.PBString("\r\n");
						// Assurabilité.xml is opened by a relative path, so it is resolved against
						// the process's current directory. Replace write mode drops the previous
						// content, so only the latest successful response is kept.
						li_file = Sybase.PowerBuilder.Win.PBSystemFunctions.FileOpen(new Sybase.PowerBuilder.PBString("Assurabilité.xml"), new Sybase.PowerBuilder.PBFileModeValue(Sybase.PowerBuilder.PBFileMode.StreamMode), new Sybase.PowerBuilder.PBFileAccessValue(Sybase.PowerBuilder.PBFileAccess.Write), new Sybase.PowerBuilder.PBFileLockValue(Sybase.PowerBuilder.PBFileLock.Shared), new Sybase.PowerBuilder.PBWriteModeValue(Sybase.PowerBuilder.PBWriteMode.Replace));
						// The text written is the same sReponse that was just shown in mle_msg,
						// written in stream mode.
						Sybase.PowerBuilder.Win.PBSystemFunctions.FileWrite(li_file, (Sybase.PowerBuilder.PBString)lstr_Retour.sReponse);
						// The handle is closed right after the single write, so the file is not
						// held open between clicks.
						Sybase.PowerBuilder.Win.PBSystemFunctions.FileClose(li_file);
					}else {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = ((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text + (Sybase.PowerBuilder.PBString)lstr_Retour.sErreur + new Sybase.PowerBuilder.PBString("\r\n");
					
					}return new Sybase.PowerBuilder.PBLong(0);
					
				}
				// _init runs from the constructor. It sets the same position, size, font and
				// caption as the attribute list on the class, then subscribes clicked to
				// ClickedEvent so a click runs the handler.
				private void _init()
				{
					// The geometry values here match the attribute list: X 41, Y 200, width 471,
					// height 96. Change both together to keep them in agreement.
					this.X = new Sybase.PowerBuilder.PBInt(41);
					this.Y = new Sybase.PowerBuilder.PBInt(200);
					this.Width = new Sybase.PowerBuilder.PBInt(471);
					this.Height = new Sybase.PowerBuilder.PBInt(96);
					// Text size, weight, character set, pitch, family and face name are set on the
					// base button; the values are shown as they stand.
					base.TextSize = new Sybase.PowerBuilder.PBInt(-8);
					base.Weight = new Sybase.PowerBuilder.PBInt(400);
					base.FontCharSet = new Sybase.PowerBuilder.PBFontCharSetValue(Sybase.PowerBuilder.PBFontCharSet.ANSI);
					base.FontPitch = new Sybase.PowerBuilder.PBFontPitchValue(Sybase.PowerBuilder.PBFontPitch.Variable);
					base.FontFamily = new Sybase.PowerBuilder.PBFontFamilyValue(Sybase.PowerBuilder.PBFontFamily.Swiss);
					base.FaceName = new Sybase.PowerBuilder.PBString("MS Sans Serif");
					// This caption is the button text the user sees, and it matches the "Text"
					// entry of the attribute list.
					base.Text = new Sybase.PowerBuilder.PBString("Assurabilité Sync");
					// Each call to _init adds one subscription. Because only the constructor calls
					// it, each button instance runs clicked once per click.
					base.ClickedEvent += new Sybase.PowerBuilder.PBM_EventHandler(this.clicked);
					// OnInitialUpdate runs last, after every property and the click handler are in
					// place.
					this.OnInitialUpdate();
				}
				// The constructor only runs _init, so all of the button's setup happens at
				// construction.
				public c__cb_3()
				{
					_init();
				}
			}
		}
		[Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new object[] {
			"X",18,typeof(Sybase.PowerBuilder.PBInt),
			"Y",100,typeof(Sybase.PowerBuilder.PBInt),
			"Width",2926,typeof(Sybase.PowerBuilder.PBInt),
			"Height",572,typeof(Sybase.PowerBuilder.PBInt),
			"BackColor",67108864,typeof(Sybase.PowerBuilder.PBLong),
			"Text","Documents",typeof(Sybase.PowerBuilder.PBString),
			"TabTextColor",33554432,typeof(Sybase.PowerBuilder.PBLong),
			"PictureMaskColor",536870912,typeof(Sybase.PowerBuilder.PBLong)})]
		public partial class c__tp_doc : Sybase.PowerBuilder.Win.PBUserObject
		{
			// The seven child references stay null until create runs. destroy later releases
			// exactly these seven.
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_13 cb_13 = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_8 cb_8 = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_7 cb_7 = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_6 cb_6 = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_5 cb_5 = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__sle_doc sle_doc = null;
			public c__w_lanvifen.c__tab_m.c__tp_doc.c__st_4 st_4 = null;
			// create builds each child by its class name under this page, then replaces the page's
			// Control array with the seven children in the listed order.
			[Sybase.PowerBuilder.PBEventAttribute("create")]
			public override void create()
			{
				// Each name string must match the nested class name, or the cast on the result
				// will fail.
				cb_13 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_13)this.CreateInstance(this, "c__cb_13");
				cb_8 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_8)this.CreateInstance(this, "c__cb_8");
				cb_7 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_7)this.CreateInstance(this, "c__cb_7");
				cb_6 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_6)this.CreateInstance(this, "c__cb_6");
				cb_5 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_5)this.CreateInstance(this, "c__cb_5");
				sle_doc = (c__w_lanvifen.c__tab_m.c__tp_doc.c__sle_doc)this.CreateInstance(this, "c__sle_doc");
				st_4 = (c__w_lanvifen.c__tab_m.c__tp_doc.c__st_4)this.CreateInstance(this, "c__st_4");
				// The array bounds 1..7 give 1-based indexes, with cb_13 at index 1 and st_4 at
				// index 7, following the order of the list.
				Control.AssignFrom(new Sybase.PowerBuilder.PBBoundedArray(typeof(Sybase.PowerBuilder.Win.PBDragObject), new Sybase.PowerBuilder.PBArray.ArrayBounds(new [] {1,7}), new Sybase.PowerBuilder.Win.PBDragObject [] {cb_13, cb_8, cb_7, cb_6, cb_5, sle_doc, st_4}));
			}
			// destroy hands each child to the current session's DestroyObject, one call for each
			// field that create filled.
			[Sybase.PowerBuilder.PBEventAttribute("destroy")]
			public override void destroy()
			{
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(cb_13);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(cb_8);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(cb_7);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(cb_6);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(cb_5);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(sle_doc);
				((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(st_4);
			}
			// The constructor only runs _init. The child controls are not built here; they are
			// built later in create.
			public c__tp_doc()
			{
				_init();
			}
			// _init sets the page's position, size, tab caption "Documents" and colour values, the
			// same values listed in the attribute above the class.
			private void _init()
			{
				this.X = new Sybase.PowerBuilder.PBInt(18);
				this.Y = new Sybase.PowerBuilder.PBInt(100);
				this.Width = new Sybase.PowerBuilder.PBInt(2926);
				this.Height = new Sybase.PowerBuilder.PBInt(572);
				// The background, tab text and picture mask colours are stored as raw long values
				// and assigned unchanged.
				this.BackColor = new Sybase.PowerBuilder.PBLong(67108864);
				this.Text = new Sybase.PowerBuilder.PBString("Documents");
				this.TabTextColor = new Sybase.PowerBuilder.PBLong(33554432);
				this.PictureMaskColor = new Sybase.PowerBuilder.PBLong(536870912);
				// OnInitialUpdate runs after all of the page's properties are assigned.
				this.OnInitialUpdate();
			}
		}
	}
}
