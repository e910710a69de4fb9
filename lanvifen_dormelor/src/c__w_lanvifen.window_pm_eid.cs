/*
 * Runs a hidden window that sits in the system tray and, when asked, reads identity data from a
 * Belgian eID card through the be.belgium.eid SDK. The open event keeps the window on top,
 * registers a tray icon and hides the window. It then fills one row of dw_1 with login, service
 * and mandate values. The pm_eid user event reads the card, writes its fields as a small XML
 * document to eid.xml in the user directory named in the application ini file, and posts a message
 * back to the window whose handle arrived in wparam. The close event removes the tray icon that
 * open added, and create and destroy build and free the four child controls.
 */
#region Imports
using System;
using Sybase.PowerBuilder.Win;
using Sybase.PowerBuilder;
using be.belgium.eid;
#endregion

[PBGroup("w_lanvifen", PBGroupType.Window, @"c:\pbf.32\melvitia\pb11\lanvifen\a_lanvifen.pbl", null)]
[PBFieldInfoCollection("Width", 3040, typeof(PBInt), "Height", 1936, typeof(PBInt), "TitleBar", true, typeof(PBBoolean), "Title", "LanviFen - DORMELOR", typeof(PBString), "ControlMenu", true, typeof(PBBoolean), "MinBox", true, typeof(PBBoolean), "BackColor", 67108864, typeof(PBLong), "Center", true, typeof(PBBoolean))]
public partial class c__w_lanvifen : PBWindow
{
	/// <summary>
	/// The child controls are null until create runs, and destroy frees them.
	/// </summary>
	public c__dw_print dw_print = null;
	public c__mle_msg mle_msg = null;
	public c__tab_m tab_m = null;
	public c__dw_1 dw_1 = null;

	[PBVariable(VariableTypeKind.Instance, "handle_dormelor", null, "w_lanvifen", null, null, PBModifier.None, "")]
	public PBULong handle_dormelor = PBULong.DefaultValue;

	/// <summary>
	/// Handles the first user event: wparam carries the handle of the window to notify when eid.xml
	/// is ready, and lparam is not read. When a card call throws, the finally block releases the
	/// SDK and the exception leaves the event, so no file is written and nothing is posted.
	/// </summary>
	[PBEventToken(PBEventTokens.UserEvent_1)]
	[PBEvent("pm_eid")]
	public virtual PBLong pm_eid(PBULong wparam, PBLong lparam)
	{
		PBString ls_xml = PBString.DefaultValue;
		PBString ls_file = PBString.DefaultValue;
		PBString ls_date = PBString.DefaultValue;
		PBLong ll_pbhand = PBLong.DefaultValue;
		PBLong ll_pos = PBLong.DefaultValue;
		PBBlob lb_blob = PBBlob.DefaultValue;
		BEID_ReaderContext lo_ReaderContext = null;
		BEID_EIDCard lo_EIDCard = null;
		BEID_EId lo_eId = null;
		Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer( new PBPointerValue( PBPointer.HourGlass ) );
		ll_pbhand = (PBLong)wparam;
		// initSDK sits outside the try, so if it fails releaseSDK is not reached; every reader,
		// card and id call below depends on it having run.
		BEID_ReaderSet.initSDK();
		try
		{
			// Takes the reader returned by getReader, the card it holds and that card's identity
			// record; every tag value below comes from this one record.
			lo_ReaderContext = BEID_ReaderSet.instance().getReader();
			lo_EIDCard = lo_ReaderContext.getEIDCard();
			lo_eId = lo_EIDCard.getID();
			// Each tag is written on its own line ending in CRLF, and each value first passes
			// through c__ifnull.ifnull before it is concatenated.
			ls_xml = new PBString( "<eid>\r\n");
			ls_xml = ls_xml + new PBString( "<pat_prn>" ) + c__ifnull.ifnull((PBString)lo_eId.getFirstName()) + new PBString( "</pat_prn>\r\n");
			ls_xml = ls_xml + new PBString( "<pat_nom>" ) + c__ifnull.ifnull((PBString)lo_eId.getSurname()) + new PBString( "</pat_nom>\r\n");
			ls_xml = ls_xml + new PBString( "<pat_sex>" ) + c__ifnull.ifnull((PBString)lo_eId.getGender()) + new PBString( "</pat_sex>\r\n");
			ls_date = c__ifnull.ifnull((PBString)lo_eId.getDateOfBirth());
			// Drops the single character just before the last space of the birth date. For "01
			// ABCD 1990" the last space is at 8, Mid(1, 6) gives "01 ABC" and Mid(8) gives "
			// 1990", so pat_dn holds "01 ABC 1990".
			ll_pos = Sybase.PowerBuilder.PBSystemFunctions.LastPos( ls_date , new PBString( " " ));
			ls_date = Sybase.PowerBuilder.PBSystemFunctions.Mid( ls_date , new PBInt( 1 ), ll_pos - new PBInt( 2 ) ) + Sybase.PowerBuilder.PBSystemFunctions.Mid( ls_date , ll_pos );
			ls_xml = ls_xml + new PBString( "<pat_dn>" ) + ls_date + new PBString( "</pat_dn>\r\n");
			ls_xml = ls_xml + new PBString( "<pat_mat>" ) + c__ifnull.ifnull((PBString)lo_eId.getNationalNumber()) + new PBString( "</pat_mat>\r\n");
			ls_xml = ls_xml + new PBString( "<pat_adr>" ) + c__ifnull.ifnull((PBString)lo_eId.getStreet()) + new PBString( "</pat_adr>\r\n");
			ls_xml = ls_xml + new PBString( "<code_cp>" ) + c__ifnull.ifnull((PBString)lo_eId.getZipCode()) + new PBString( "</code_cp>\r\n");
			ls_xml = ls_xml + new PBString( "<loc_lib>" ) + c__ifnull.ifnull((PBString)lo_eId.getMunicipality()) + new PBString( "</loc_lib>\r\n");
			ls_xml = ls_xml + new PBString( "</eid>" );
		}
		finally
		{
			// The SDK is released only after every field has been read, or when a reader or card
			// call failed; reading after this point would go through a released reader context.
			BEID_ReaderSet.releaseSDK();
		}
		// The path is the Repertoire_Utilisateur key of the Framework section in the application
		// ini file plus "\eid.xml". If the key is missing, the empty default leaves just
		// "\eid.xml".
		ls_file = Sybase.PowerBuilder.Win.PBSystemFunctions.ProfileString( c__a_lanvifen.GetCurrentApplication().pm_ini_file , new PBString( "Framework" ), new PBString( "Repertoire_Utilisateur" ), new PBString( "" )) + new PBString( "\\eid.xml");
		Sybase.PowerBuilder.Win.PBSystemFunctions.FileDelete( ls_file );
		// The XML is encoded as ANSI, so the file holds single-byte text rather than the Unicode
		// of the PowerBuilder string.
		lb_blob.AssignFrom(Sybase.PowerBuilder.PBSystemFunctions.Blob( ls_xml , new PBEncodingValue( PBEncoding.ANSI ) ));
		c__f_set_file_from_blob.f_set_file_from_blob( ls_file , ref lb_blob );
		// Message 1052 is posted to the caller's window only after the file has been written, so
		// the receiver can open eid.xml when the message arrives; Post queues the message and does
		// not wait.
		Sybase.PowerBuilder.Win.PBSystemFunctions.Post( ll_pbhand , new PBUInt( 1052 ), new PBInt( 0 ), new PBInt( 0 ) );
		return new PBLong(0);
	}
	/// <summary>
	/// Creates the four child controls and lists them in Control in this order; destroy frees the
	/// same four.
	/// </summary>
	[PBEvent( @"create", false )]
	public override  void create()
	{
		dw_print = (c__w_lanvifen.c__dw_print)CreateInstance( this, "c__dw_print" );
		mle_msg = (c__w_lanvifen.c__mle_msg)CreateInstance( this, "c__mle_msg" );
		tab_m = (c__w_lanvifen.c__tab_m)CreateInstance( this, "c__tab_m" );
		dw_1 = (c__w_lanvifen.c__dw_1)CreateInstance( this, "c__dw_1" );
		this.Control.AssignFrom(new PBBoundedArray(typeof(PBDragObject), new PBArray.ArrayBounds(new int[]{ 1, 4 } ), new PBDragObject[] { dw_print, mle_msg, tab_m, dw_1 } ) );
	}
	[PBEvent( @"destroy", false )]
	public override  void destroy()
	{
		PBSession.CurrentSession.DestroyObject(this.dw_print);
		PBSession.CurrentSession.DestroyObject(this.mle_msg);
		PBSession.CurrentSession.DestroyObject(this.tab_m);
		PBSession.CurrentSession.DestroyObject(this.dw_1);
	}
	/// <summary>
	/// The notify icon object created here exists only for this event, and close creates a fresh
	/// one. The tray icon is therefore matched by id 1 and this window's handle, not by object.
	/// </summary>
	[PBEvent( @"open", false )]
	[PBEventToken(PBEventTokens.Open)]
	public override  PBLong open()
	{
		c__n_cst_notifyicon icon = (c__n_cst_notifyicon)PBSessionBase.GetCurrentSession().CreateInstance( typeof(c__n_cst_notifyicon) );
		PBLong ll_icon = PBLong.DefaultValue;
		PBLong ll_null = PBLong.DefaultValue;
		PBLong ll_pbhand = PBLong.DefaultValue;
		PBString ls_ExeName = PBString.DefaultValue;
		PBLong rc = PBLong.DefaultValue;
		c__a_lanvifen.setwindowpos( Sybase.PowerBuilder.Win.PBSystemFunctions.Handle(this) , new PBInt( -1 ) , new PBInt( 0 ) , new PBInt( 0 ) , new PBInt( 0 ) , new PBInt( 0 ) , new PBInt( 0x13 ) );
		// ll_null is set to null but is not passed to any call in this event.
		ll_null.SetNull();
		ls_ExeName = new PBString( "lanvifen_dormelor.exe");
		// The icon resource is taken from the executable by file name, so renaming
		// lanvifen_dormelor.exe breaks the tray icon load. 32512 is the resource id asked of
		// loadicon.
		ll_pbhand = icon.loadlibrary( ref ls_ExeName );
		ll_icon = icon.loadicon( ll_pbhand , new PBInt( 32512 ) );
		// The icon is registered with callback message 1025, the window Title as tooltip, and id 1
		// for this window; close deletes it with the same id and handle.
		rc = icon.of_seticon( ll_icon );
		rc = icon.of_setcallbackmessage( new PBUInt( 1025 ) );
		rc = icon.of_settooltip( Title );
		rc = icon.of_addicon( new PBUInt( 1 ), Sybase.PowerBuilder.Win.PBSystemFunctions.Handle(this));
		// The window is hidden once the icon is in place, and the module handle loaded from the
		// executable is freed after the icon has been added.
		this.Hide();
		rc = icon.freelibrary( ll_pbhand );
		// InsertRow(0) appends a row, and the assignments below write to row 1, which is that new
		// row when dw_1 starts empty. The first five values are looked up by name through
		// f_get_lanvifen_param; the rest are fixed literals.
		dw_1.InsertRow(new PBInt(0));
		((PBExtObject)dw_1.Object)["login", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString( "login" ));
		((PBExtObject)dw_1.Object)["pass", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString( "pass" ));
		((PBExtObject)dw_1.Object)["xkms2", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString( "xkms2" ));
		((PBExtObject)dw_1.Object)["wsesync", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString( "wsesync" ));
		((PBExtObject)dw_1.Object)["wseasync", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)c__f_get_lanvifen_param.f_get_lanvifen_param(new PBString( "wseasync" ));
		((PBExtObject)dw_1.Object)["nihii", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "012345678001" );
		((PBExtObject)dw_1.Object)["mandate", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "12345678" );
		((PBExtObject)dw_1.Object)["mandtype", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "NIHII" );
		((PBExtObject)dw_1.Object)["mandsoustype", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "GROUP" );
		((PBExtObject)dw_1.Object)["organisation", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "987654321" );
		((PBExtObject)dw_1.Object)["orgtype", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "CBE" );
		((PBExtObject)dw_1.Object)["orgsoustype", new PBUInt( 1 ), new PBUnboundedLongArray( new PBLong[] { new PBInt( 1 ) } ) ] = (PBAny)new PBString( "" );
		// Focus moves to the tab control only after dw_1 has been filled.
		tab_m.SetFocus();
		return new PBLong(0);
	}
	/// <summary>
	/// Removes tray icon id 1 for this window, the id and handle that open used to add it.
	/// </summary>
	[PBEvent( @"close", false )]
	[PBEventToken(PBEventTokens.Close)]
	public override  PBLong close()
	{
		c__n_cst_notifyicon icon = (c__n_cst_notifyicon)PBSessionBase.GetCurrentSession().CreateInstance( typeof(c__n_cst_notifyicon) );
		PBLong rc = PBLong.DefaultValue;
		rc = icon.of_deleteicon( new PBUInt( 1 ), Sybase.PowerBuilder.Win.PBSystemFunctions.Handle(this));
		return new PBLong(0);
	}
	/// <summary>
	/// The constructor applies the design-time window properties through _init.
	/// </summary>
	public c__w_lanvifen()
	{
		this._init();
	}
	/// <summary>
	/// These values match the PBFieldInfoCollection attribute on the class; OnInitialUpdate runs
	/// only after all of them are set.
	/// </summary>
	private  void _init()
	{
		this.Width = new PBInt( 3040 );
		this.Height = new PBInt( 1936 );
		this.TitleBar = new PBBoolean( true );
		this.Title = new PBString( "LanviFen - DORMELOR");
		this.ControlMenu = new PBBoolean( true );
		this.MinBox = new PBBoolean( true );
		this.BackColor = new PBLong( 67108864 );
		this.Center = new PBBoolean( true );
		this.OnInitialUpdate();
	}
	/// <summary>
	/// A small DataWindow near the top right corner, bound to the d_patient_katz_2014_print_f
	/// DataObject.
	/// </summary>
	[PBFieldInfoCollection("X", 2674, typeof(PBInt), "Y", 20, typeof(PBInt), "Width", 320, typeof(PBInt), "Height", 192, typeof(PBInt), "TabOrder", 30, typeof(PBInt), "Title", "none", typeof(PBString), "DataObject", "d_patient_katz_2014_print_f", typeof(PBString), "LiveScroll", true, typeof(PBBoolean))]
	public class c__dw_print : PBDataWindow
	{
		/// <summary>
		/// Position, size, tab order and DataObject repeat the class attribute; OnInitialUpdate
		/// comes last.
		/// </summary>
		private  void _init()
		{
			this.X = new PBInt( 2674 );
			this.Y = new PBInt( 20 );
			this.Width = new PBInt( 320 );
			this.Height = new PBInt( 192 );
			this.TabOrder = new PBInt( 30 );
			this.Title = new PBString( "none");
			this.DataObject = new PBString( "d_patient_katz_2014_print_f");
			this.LiveScroll = new PBBoolean( true );
			this.BorderStyle = new PBBorderStyleValue( PBBorderStyle.StyleLowered );
			this.OnInitialUpdate();
		}
		public c__dw_print() { this._init(); }
	}
	/// <summary>
	/// The message area below the tab control shows white text on black in the fixed-pitch Terminal
	/// face with the OEM character set, with a vertical scroll bar.
	/// </summary>
	[PBFieldInfoCollection("X", 27, typeof(PBInt), "Y", 1192, typeof(PBInt), "Width", 2967, typeof(PBInt), "Height", 644, typeof(PBInt), "TabOrder", 20, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "Terminal", typeof(PBString), "TextColor", 16777215, typeof(PBLong), "BackColor", 0, typeof(PBInt), "VScrollBar", true, typeof(PBBoolean))]
	public class c__mle_msg : PBMultiLineEdit
	{
		private  void _init()
		{
			this.X = new PBInt( 27 );
			this.Y = new PBInt( 1192 );
			this.Width = new PBInt( 2967 );
			this.Height = new PBInt( 644 );
			this.TabOrder = new PBInt( 20 );
			// A negative TextSize gives the font size in points, here 8.
			this.TextSize = new PBInt( -8 );
			this.Weight = new PBInt( 400 );
			this.FontCharSet = new PBFontCharSetValue( PBFontCharSet.OEM );
			this.FontPitch = new PBFontPitchValue( PBFontPitch.FixedPitch );
			this.FontFamily = new PBFontFamilyValue( PBFontFamily.Modern );
			this.FaceName = new PBString( "Terminal");
			this.TextColor = new PBLong( 16777215 );
			this.BackColor = new PBInt( 0 );
			this.VScrollBar = new PBBoolean( true );
			this.BorderStyle = new PBBorderStyleValue( PBBorderStyle.StyleLowered );
			this.OnInitialUpdate();
		}
		public c__mle_msg() { this._init(); }
	}
	[PBFieldInfoCollection("X", 32, typeof(PBInt), "Y", 492, typeof(PBInt), "Width", 2962, typeof(PBInt), "Height", 688, typeof(PBInt), "TabOrder", 30, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "BackColor", 67108864, typeof(PBLong), "FixedWidth", true, typeof(PBBoolean), "RaggedRight", true, typeof(PBBoolean), "FocusOnButtonDown", true, typeof(PBBoolean), "SelectedTab", 1, typeof(PBInt))]
	public partial class c__tab_m : PBTab
	{
		/// <summary>
		/// Builds the five tab pages. Their order in Control is the order of the tabs, so
		/// SelectedTab 1 from the class attribute points at tp_echo.
		/// </summary>
		[PBEvent( @"create", false )]
		public override  void create()
		{
			tp_echo = (c__tp_echo)CreateInstance( this, "c__tp_echo" );
			tp_ass = (c__tp_ass)CreateInstance( this, "c__tp_ass" );
			tp_doc = (c__tp_doc)CreateInstance( this, "c__tp_doc" );
			tp_fact = (c__tp_fact)CreateInstance( this, "c__tp_fact" );
			tp_medico = (c__tp_medico)CreateInstance( this, "c__tp_medico" );
			// The bounds 1 to 5 must match the five pages listed; adding a page means widening
			// both.
			this.Control.AssignFrom(new PBBoundedArray(typeof(PBUserObject), new PBArray.ArrayBounds(new int[]{ 1, 5 } ), new PBUserObject[] { tp_echo, tp_ass, tp_doc, tp_fact, tp_medico } ) );
		}
	}
}
