/*
 * Builds a tab control for a PowerBuilder window whose Echo page sends user-typed text to a remote
 * echo service, either synchronously or asynchronously, and shows the outcome in the window's
 * mle_msg box. Each button's clicked handler first commits pending edits in the window's dw_1
 * DataWindow. It then reads credentials and a service URL from row 1, calls Echo.ExecuterEchoSync
 * or Echo.ExecuterEchoASync, and appends either the response or the error text. Each page builds
 * its controls in its create event, lists them in its Control array, and hands them back to the
 * session in destroy; the tab releases its five pages the same way. Each _init sets layout and
 * font properties before calling OnInitialUpdate.
 */
using System;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using LanviFen.Client.MELRALOR;
using LanviFen.Client.MELRALOR.Model;

public partial class c__w_lanvifen : PBWindow {
	public partial class c__tab_m : PBTab {
		/// <summary>
		/// Hands each page object back to the current session, in the same order as the page fields
		/// are declared below.
		/// </summary>
		[PBEvent(@"destroy")]
		public override void destroy() {
			((IPBSession)PBSession.CurrentSession).DestroyObject(tp_echo);
			((IPBSession)PBSession.CurrentSession).DestroyObject(tp_ass);
			((IPBSession)PBSession.CurrentSession).DestroyObject(tp_doc);
			((IPBSession)PBSession.CurrentSession).DestroyObject(tp_fact);
			((IPBSession)PBSession.CurrentSession).DestroyObject(tp_medico);
		}
		/// <summary>
		/// The page fields start as null here; destroy passes each of them to the session.
		/// </summary>
		public c__tp_echo tp_echo = null;
		public c__tp_ass tp_ass = null;
		public c__tp_doc tp_doc = null;
		public c__tp_fact tp_fact = null;
		public c__tp_medico tp_medico = null;
		public c__tab_m() {
			_init();
		}
		/// <summary>
		/// A negative TextSize in PowerBuilder gives the font size in points, so -8 means 8 point;
		/// the other layout values are in PowerBuilder units.
		/// </summary>
		private void _init() {
			X = new PBInt(32);
			Y = new PBInt(492);
			Width = new PBInt(2962);
			Height = new PBInt(688);
			TabOrder = new PBInt(30);
			TextSize = new PBInt(-8);
			Weight = new PBInt(400);
			FaceName = @"MS Sans Serif";
			BackColor = new PBLong(67108864);
			FixedWidth = new PBBoolean(true);
			RaggedRight = new PBBoolean(true);
			FocusOnButtonDown = new PBBoolean(true);
			// PowerBuilder arrays and tab indexes start at 1, so 1 selects the first page, which
			// is the Echo page.
			SelectedTab = new PBInt(1);
			// Called only after every property above is assigned.
			OnInitialUpdate();
		}
		[PBFieldInfoCollection(@"X", 18, typeof(PBInt), @"Y", 100, typeof(PBInt), @"Width", 2926, typeof(PBInt), @"Height", 572, typeof(PBInt), @"BackColor", 67108864, typeof(PBLong), @"Text", @"Echo", typeof(PBString), @"TabTextColor", 33554432, typeof(PBLong), @"PictureMaskColor", 536870912, typeof(PBLong))]
		public partial class c__tp_echo : PBUserObject {
			[PBEvent(@"create")]
			public override void create() {
				// The page itself is passed as the parent of each control, which is why the
				// handlers can reach the page through Parent.
				cb_2 = (c__cb_2)CreateInstance(this, "c__cb_2");
				sle_echo = (c__sle_echo)CreateInstance(this, "c__sle_echo");
				cb_1 = (c__cb_1)CreateInstance(this, "c__cb_1");
				// The bounds 1..3 must match the three controls in the initializer; adding a
				// control means changing both the bounds and the list.
				Control.AssignFrom(new PBBoundedArray(typeof(PBDragObject), new PBArray.ArrayBounds(new int[]{1, 3}), new PBDragObject[]{cb_2, sle_echo, cb_1}));
			}
			[PBEvent(@"destroy")]
			public override void destroy() {
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_2);
				((IPBSession)PBSession.CurrentSession).DestroyObject(sle_echo);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_1);
			}
			
			public c__cb_2 cb_2 = null;
			public c__sle_echo sle_echo = null;
			public c__cb_1 cb_1 = null;
			public c__tp_echo() {
				_init();
			}
			/// <summary>
			/// The values set here repeat those in the PBFieldInfoCollection attribute on the
			/// class.
			/// </summary>
			private void _init() {
				X = new PBInt(18);
				Y = new PBInt(100);
				Width = new PBInt(2926);
				Height = new PBInt(572);
				BackColor = new PBLong(67108864);
				Text = @"Echo";
				TabTextColor = new PBLong(33554432);
				PictureMaskColor = new PBLong(536870912);
				OnInitialUpdate();
			}
			/// <summary>
			/// The attribute repeats the position, size, font and caption that _init assigns to the
			/// button.
			/// </summary>
			[PBFieldInfoCollection(@"X", 78, typeof(PBInt), @"Y", 328, typeof(PBInt), @"Width", 366, typeof(PBInt), @"Height", 96, typeof(PBInt), @"TextSize", -8, typeof(PBInt), @"Weight", 400, typeof(PBInt), @"FaceName", @"MS Sans Serif", typeof(PBString), @"Text", @"Echo Async", typeof(PBString))]
			public class c__cb_2 : PBCommandButton {
				[PBEvent(@"clicked")]
				[PBEventToken(PBEventTokens.AncestorReturnValue)]
				public override PBLong clicked() {
					// The locals start as null and are filled from dw_1 and sle_echo before the
					// service call.
					PBString ls_login = null;
					PBString ls_pass = null;
					PBString ls_xkms2 = null;
					PBString ls_wseurl = null;
					PBString ls_echo = null;
					Echo.RetourEcho ret = default(Echo.RetourEcho);
					// The hourglass pointer is shown because the service call below blocks until
					// it returns.
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.AcceptText();
					// AcceptText on the line above commits any value still being edited in dw_1,
					// so this read sees what the user typed. Only row 1 of the DataWindow is read,
					// for the login column and the others below.
					ls_login = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					ls_pass = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					ls_xkms2 = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					// The async button reads the wseasync column, while the sync button reads
					// wsesync, so the two buttons can target different endpoints.
					ls_wseurl = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("wseasync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					// Parent is the Echo page; three levels up (button, page, tab) is the window
					// that owns dw_1 and mle_msg.
					ls_echo = ((c__tp_echo)this.Parent).sle_echo.Text;
					((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = "ECHO ASYNC : " + ls_echo + "\r\n";
					// mle_msg was overwritten on the line above rather than appended to, so each
					// click starts with a fresh log. The result of the call is then appended
					// beneath that header line.
					ret = Echo.ExecuterEchoASync(ls_echo, ls_login, ls_pass, ls_xkms2, ls_wseurl);
					// bEffectue chooses which field is shown. On success with sReponse "abc", the
					// box ends with "RESPONSE : abc" and a CRLF; otherwise it shows sErreur after
					// "ERREUR : ".
					if (ret.bEffectue) {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += "RESPONSE : " + ret.sReponse + "\r\n";
					}
					else {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += "ERREUR : " + ret.sErreur + "\r\n";
					}
					// Returns 0 whether the echo succeeded or failed; the outcome is visible only
					// in mle_msg.
					return new PBLong(0);
				}
				private void _init() {
					X = new PBInt(78);
					Y = new PBInt(328);
					Width = new PBInt(366);
					Height = new PBInt(96);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = @"MS Sans Serif";
					Text = @"Echo Async";
					// Wiring the handler here is what makes a click run clicked.
					ClickedEvent += new PBM_EventHandler(clicked);
					OnInitialUpdate();
				}
				public c__cb_2() {
					_init();
				}
			}
			/// <summary>
			/// The default text is the message sent when the user does not type another one.
			/// </summary>
			[PBFieldInfoCollection(@"X", 78, typeof(PBInt), @"Y", 68, typeof(PBInt), @"Width", 1943, typeof(PBInt), @"Height", 80, typeof(PBInt), @"TabOrder", 10, typeof(PBInt), @"TextSize", -8, typeof(PBInt), @"Weight", 400, typeof(PBInt), @"FaceName", @"MS Sans Serif", typeof(PBString), @"Text", @"Bonjour de LanviFen DORMELOR", typeof(PBString))]
			public class c__sle_echo : PBSingleLineEdit {
				private void _init() {
					X = new PBInt(78);
					Y = new PBInt(68);
					Width = new PBInt(1943);
					Height = new PBInt(80);
					// A TabOrder of 10 puts the edit box first in keyboard navigation; neither
					// button sets a TabOrder.
					TabOrder = new PBInt(10);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = @"MS Sans Serif";
					Text = @"Bonjour de LanviFen DORMELOR";
					BorderStyle = new PBBorderStyleValue(PBBorderStyle.StyleLowered);
					OnInitialUpdate();
				}
				public c__sle_echo() {
					_init();
				}
			}
			[PBFieldInfoCollection(@"X", 78, typeof(PBInt), @"Y", 196, typeof(PBInt), @"Width", 366, typeof(PBInt), @"Height", 96, typeof(PBInt), @"TextSize", -8, typeof(PBInt), @"Weight", 400, typeof(PBInt), @"FaceName", @"MS Sans Serif", typeof(PBString), @"Text", @"Echo Sync", typeof(PBString))]
			public class c__cb_1 : PBCommandButton {
				/// <summary>
				/// Works like the async handler, but reads the wsesync URL and calls the
				/// synchronous service method.
				/// </summary>
				[PBEvent(@"clicked")]
				[PBEventToken(PBEventTokens.AncestorReturnValue)]
				public override PBLong clicked() {
					PBString ls_login = null;
					PBString ls_pass = null;
					PBString ls_xkms2 = null;
					PBString ls_wseurl = null;
					PBString ls_echo = null;
					Echo.RetourEcho ret = default(Echo.RetourEcho);
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.AcceptText();
					ls_login = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("login"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					ls_pass = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("pass"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					ls_xkms2 = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("xkms2"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					// The wsesync column gives the endpoint for the synchronous call.
					ls_wseurl = (PBString)((PBExtObject)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object)[new PBString("wsesync"), new PBUInt((ushort)1), new PBUnboundedLongArray(new PBLong[]{new PBLong(1)}), PBBoolean.True];
					ls_echo = ((c__tp_echo)this.Parent).sle_echo.Text;
					PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
					((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = "ECHO SYNC : " + ls_echo + "\r\n";
					// This call blocks until the service replies or fails, and its RetourEcho is
					// handled exactly as in the async button.
					ret = Echo.ExecuterEchoSync(ls_echo, ls_login, ls_pass, ls_xkms2, ls_wseurl);
					if (ret.bEffectue) {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += "RESPONSE : " + ret.sReponse + "\r\n";
					}
					else {
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += "ERREUR : " + ret.sErreur + "\r\n";
					}
					// Returns 0 regardless of the outcome of the echo.
					return new PBLong(0);
				}
				private void _init() {
					X = new PBInt(78);
					Y = new PBInt(196);
					Width = new PBInt(366);
					Height = new PBInt(96);
					TextSize = new PBInt(-8);
					Weight = new PBInt(400);
					FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
					FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
					FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
					FaceName = @"MS Sans Serif";
					Text = @"Echo Sync";
					// Attaches clicked to the button's click event, as on the async button.
					ClickedEvent += new PBM_EventHandler(clicked);
					OnInitialUpdate();
				}
				public c__cb_1() {
					_init();
				}
			}
		}
		[PBFieldInfoCollection(@"X", 18, typeof(PBInt), @"Y", 100, typeof(PBInt), @"Width", 2926, typeof(PBInt), @"Height", 572, typeof(PBInt), @"BackColor", 67108864, typeof(PBLong), @"Text", "Assurabilité", typeof(PBString), @"TabTextColor", 33554432, typeof(PBLong), @"PictureMaskColor", 536870912, typeof(PBLong))]
		public partial class c__tp_ass : PBUserObject {
			/// <summary>
			/// Builds the eight controls of the Assurabilité page, with this page as their parent.
			/// </summary>
			[PBEvent(@"create")]
			public override void create() {
				sle_mut = (c__sle_mut)CreateInstance(this, "c__sle_mut");
				sle_mat = (c__sle_mat)CreateInstance(this, "c__sle_mat");
				sle_nat = (c__sle_nat)CreateInstance(this, "c__sle_nat");
				st_3 = (c__st_3)CreateInstance(this, "c__st_3");
				st_2 = (c__st_2)CreateInstance(this, "c__st_2");
				st_1 = (c__st_1)CreateInstance(this, "c__st_1");
				cb_4 = (c__cb_4)CreateInstance(this, "c__cb_4");
				cb_3 = (c__cb_3)CreateInstance(this, "c__cb_3");
				// The bounds 1..8 must match the number of controls listed in the initializer.
				Control.AssignFrom(new PBBoundedArray(typeof(PBDragObject), new PBArray.ArrayBounds(new int[]{1, 8}), new PBDragObject[]{sle_mut, sle_mat, sle_nat, st_3, st_2, st_1, cb_4, cb_3}));
			}
			/// <summary>
			/// Releases the same eight controls that create made, in the same order.
			/// </summary>
			[PBEvent(@"destroy")]
			public override void destroy() {
				((IPBSession)PBSession.CurrentSession).DestroyObject(sle_mut);
				((IPBSession)PBSession.CurrentSession).DestroyObject(sle_mat);
				((IPBSession)PBSession.CurrentSession).DestroyObject(sle_nat);
				((IPBSession)PBSession.CurrentSession).DestroyObject(st_3);
				((IPBSession)PBSession.CurrentSession).DestroyObject(st_2);
				((IPBSession)PBSession.CurrentSession).DestroyObject(st_1);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_4);
				((IPBSession)PBSession.CurrentSession).DestroyObject(cb_3);
			}
		}
	}
}
