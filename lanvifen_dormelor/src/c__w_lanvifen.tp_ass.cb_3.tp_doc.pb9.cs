/*
 * Handles a click on the button captioned "Assurabilité Sync" on tab page c__tp_ass of window
 * c__w_lanvifen. It gathers twenty request arguments from row 1 of the window's dw_1, three text
 * boxes on the page and fixed values, then calls Assurabilité.ExecuterDemandeAssurabilitéSync. The
 * reply or the error is written into the window's mle_msg, and a successful reply is also saved to
 * Assurabilité.xml. The button's _init sets its layout and subscribes clicked to ClickedEvent at
 * construction. Page c__tp_doc builds seven child controls in create, lists them in its Control
 * array and releases them in destroy.
 */
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using LanviFen.Client.MELRALOR.Model;

namespace a_lanvifen
 {
 
 public partial class c__w_lanvifen : PBWindow
	{
 
 
 public partial class c__tab_m : PBTab
		{
 #region g_user object type
 
	 
   public partial class c__tp_ass : PBUserObject
		{
  #region g_control object type

		[PBFieldInfoCollectionAttribute(new object[]{
		"X",41,typeof(PBInt),
		"Y",200,typeof(PBInt),
		"Width",471,typeof(PBInt),
		"Height",96,typeof(PBInt),
		"TextSize",-8,typeof(PBInt),
		"Weight",400,typeof(PBInt),
		"FaceName","MS Sans Serif",typeof(PBString),
		"Text","Assurabilité Sync",typeof(PBString)})]
		public class c__cb_3 : PBCommandButton
		{

			#region PBEventCommandButton clicked

			// clicked is bound to the button-click notification and also added to ClickedEvent in
			// _init. It always returns 0.
			[PBEventToken(PBEventTokens.pbm_bnclicked)]
			[PBEventAttribute("clicked")]
			public override PBLong clicked()
			{
				// lstr_Retour receives the service result. Its bEffectue, sReponse and sErreur
				// members decide what is shown and whether a file is written.
				Assurabilité.RetourAssurabilité lstr_Retour = default(Assurabilité.RetourAssurabilité);
				PBString ic_login = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_pwd = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_xkms2 = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_wsesync = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_nihii = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_organisation = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_mandate = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_orgtype = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_orgsoustype = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_mandtype = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_mandsoustype = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_nat = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_mat = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_mut = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBDateTime ic_datedebut = PBDateTime.DefaultValue; // inline conversion added by PowerConvert
				PBDateTime ic_datefin = PBDateTime.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_ref = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_typedemande = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBString ic_typecontact = PBString.DefaultValue; // inline conversion added by PowerConvert
				PBBoolean ic_testflag = PBBoolean.DefaultValue; // inline conversion added by PowerConvert
				// li_file holds the FileOpen handle and is used only in the success branch.
				PBInt li_file = PBInt.DefaultValue; // inline conversion added by PowerConvert



				// The hourglass pointer covers the reads and the call that waits on the service.
				Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
				((c__w_lanvifen)Parent.Parent.Parent).dw_1.AcceptText();
				// The AcceptText call just above commits any pending edit in dw_1. Each read then
				// takes one column of row 1, reached through three Parent hops: page, tab, window.
				ic_login = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				// Column "pass" feeds ic_pwd, so the column name and the local's name differ.
				ic_pwd = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_xkms2 = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_wsesync = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("wsesync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_nihii = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("nihii"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_organisation = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("organisation"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				// mandate is read here but is passed after orgsoustype in the call below.
				ic_mandate = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandate"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_orgtype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("orgtype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_orgsoustype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("orgsoustype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_mandtype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandtype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				ic_mandsoustype = (PBString)((PBExtObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)[new PBString("mandsoustype"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]
				{
					new PBInt(1)
				}), PBBoolean.True];
				// nat, mat and mut come from the page's text boxes and are used as typed.
				ic_nat = ((c__tp_ass)Parent).sle_nat.Text;
				ic_mat = ((c__tp_ass)Parent).sle_mat.Text;
				ic_mut = ((c__tp_ass)Parent).sle_mut.Text;
				// The start of the period is a fixed literal date at midnight.
				ic_datedebut = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Date(new PBString("01/01/2008")), Sybase.PowerBuilder.PBSystemFunctions.Time(new PBString("00:00:00")));
				// The end of the period is today at 00:00:00, so the range ends at the start of
				// the current day.
				ic_datefin = Sybase.PowerBuilder.PBSystemFunctions.DateTime(Sybase.PowerBuilder.PBSystemFunctions.Today(), Sybase.PowerBuilder.PBSystemFunctions.Time(new PBString("00:00:00")));
				ic_ref = new PBString("TEST DORMELOR");
				// The request type "2", contact type "1" and a false test flag are fixed for every
				// click.
				ic_typedemande = new PBString("2");
				ic_typecontact = new PBString("1");
				ic_testflag = new PBBoolean(false);

				((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = new PBString("ASSURABILITE SYNC") + new PBString("\r\n");
				// The arguments are converted to .NET string, DateTime and bool in the order the
				// method takes them, and mle_msg holds only its fresh header line at this point.
				lstr_Retour = Assurabilité.ExecuterDemandeAssurabilitéSync((string)ic_login, (string)ic_pwd, (string)ic_xkms2, (string)ic_wsesync, (string)ic_nihii, (string)ic_organisation, (string)ic_orgtype, (string)ic_orgsoustype, (string)ic_mandate, (string)ic_mandtype, (string)ic_mandsoustype, (string)ic_nat, (string)ic_mat, (string)ic_mut, (System.DateTime)ic_datedebut, (System.DateTime)ic_datefin, (string)ic_ref, (string)ic_typedemande, (string)ic_typecontact, (bool)ic_testflag);
				
				// On success the reply is appended to mle_msg and saved to a file; on failure only
				// sErreur is appended.
				if (lstr_Retour.bEffectue)					{
					((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = ((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text + new PBString("RESPONSE : ") + (PBString)lstr_Retour.sReponse + new PBString("\r\n");
					// The relative file name resolves against the current directory, and Replace
					// mode keeps only the latest reply.
					li_file = Sybase.PowerBuilder.Win.PBSystemFunctions.FileOpen(new PBString("Assurabilité.xml"), new PBFileModeValue(PBFileMode.StreamMode), new PBFileAccessValue(PBFileAccess.Write), new PBFileLockValue(PBFileLock.Shared), new PBWriteModeValue(PBWriteMode.Replace));
					Sybase.PowerBuilder.Win.PBSystemFunctions.FileWrite(li_file, (PBString)lstr_Retour.sReponse);
					// The handle is closed right after the single write.
					Sybase.PowerBuilder.Win.PBSystemFunctions.FileClose(li_file);
				}else {
					((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = ((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text + (PBString)lstr_Retour.sErreur + new PBString("\r\n");

				}return new PBLong(0);
			}

			#endregion
			// _init copies the attribute list's geometry, font and caption into the button, then
			// wires the click handler.
			private void _init()
			{
				X = new PBInt(41);
				Y = new PBInt(200);
				Width = new PBInt(471);
				Height = new PBInt(96);
    TextSize = new PBInt(-8);
    Weight = new PBInt(400);
    FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
    FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
    FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
    FaceName = new PBString("MS Sans Serif");
    Text = new PBString("Assurabilité Sync");
    // This is the only subscription, made once per instance from the constructor.
    ClickedEvent +=new PBM_EventHandler(clicked);
    OnInitialUpdate();
   }
   // The constructor only runs _init.
   public c__cb_3()
   {
    _init();
   }
		}
   #endregion
	}

   [PBFieldInfoCollectionAttribute(new object[]{
	"X",18,typeof(PBInt),
	"Y",100,typeof(PBInt),
	"Width",2926,typeof(PBInt),
	"Height",572,typeof(PBInt),
	"BackColor",67108864,typeof(PBLong),
	"Text","Documents",typeof(PBString),
	"TabTextColor",33554432,typeof(PBLong),
	"PictureMaskColor",536870912,typeof(PBLong)})]
   public partial class c__tp_doc : PBUserObject
		{
			#region PBEventUserObject create

			// create builds the seven children by class name; each string must match its nested
			// class for the cast to succeed.
			[PBEventAttribute("create")]
			 public override void create()
			{
		 cb_13 = (c__cb_13)CreateInstance(this, "c__cb_13");
		 cb_8 = (c__cb_8)CreateInstance(this, "c__cb_8");
		 cb_7 = (c__cb_7)CreateInstance(this, "c__cb_7");
		 cb_6 = (c__cb_6)CreateInstance(this, "c__cb_6");
		 cb_5 = (c__cb_5)CreateInstance(this, "c__cb_5");
		 sle_doc = (c__sle_doc)CreateInstance(this, "c__sle_doc");
		 st_4 = (c__st_4)CreateInstance(this, "c__st_4");

				// The children are stored in a 1-based array, cb_13 at index 1 through st_4 at
				// index 7.
				Control.AssignFrom(new PBBoundedArray(typeof(PBDragObject), new PBArray.ArrayBounds(new int[] { 1, 7 }), new PBDragObject[] { cb_13, cb_8, cb_7, cb_6, cb_5, sle_doc, st_4 }));
			}

			#endregion
			#region PBEventUserObject destroy

			// destroy releases the seven children that create built, one DestroyObject call each.
			[PBEventAttribute("destroy")]
			 public override void destroy()
			{
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_13);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_8);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_7);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_6);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_5);
				((IPBSession)PBSession.CurrentSession).DestroyObject(sle_doc);
				((IPBSession)PBSession.CurrentSession).DestroyObject(st_4);

			}

			#endregion
		#region g_controls
		// These fields stay null until create fills them.
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_13 cb_13 = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_8 cb_8 = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_7 cb_7 = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_6 cb_6 = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__cb_5 cb_5 = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__sle_doc sle_doc = null;
		public c__w_lanvifen.c__tab_m.c__tp_doc.c__st_4 st_4 = null;
		#endregion
			// The constructor only runs _init. The children are built later, in create.
			public c__tp_doc()
			{
				_init();
			}
	}
 #endregion
		}
		}
 }
