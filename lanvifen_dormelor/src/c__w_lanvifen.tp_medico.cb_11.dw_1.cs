/*
 * Builds the controls of a tab page in the window, plus a DataWindow that sits directly on the
 * window. The tab page holds two labels, a single-line edit holding a file path, and a button that
 * opens a file dialog and writes the chosen path into that edit. Each control's constructor runs
 * its private _init, which sets position, size and font, attaches any event handler, and then
 * calls base.OnInitialUpdate. The button and the edit share state only through the edit's Text,
 * which the button reaches via its Parent tab page.
 */
using System.Collections.Generic;

using Sybase.PowerBuilder;
	public partial class c__w_lanvifen : Sybase.PowerBuilder.Win.PBWindow
	{
		public partial class c__tab_m : Sybase.PowerBuilder.Win.PBTab
		{
			public partial class c__tp_medico : Sybase.PowerBuilder.Win.PBUserObject
			{
				/// <summary>
				/// The attribute carries the same property values that _init assigns, so a change
				/// to layout or text has to be made in both places to stay consistent.
				/// </summary>
				[PBFieldInfoCollectionAttribute(new object[]{"X", 55, typeof(PBInt), "Y", 172, typeof(PBInt), "Width", 183, typeof(PBInt), "Height", 60, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "BackColor", 67108864, typeof(PBLong), "Text", "Union", typeof(PBString), "FocusRectangle", false, typeof(PBBoolean)})]
				public class c__st_8 : Sybase.PowerBuilder.Win.PBStaticText
				{
					// Assigns every layout and font property first and calls base.OnInitialUpdate
					// last, so the base initialization sees the final values.
					private void _init()
					{
						this.X = ((PBInt)(55));
						this.Y = ((PBInt)(172));
						this.Width = ((PBInt)(183));
						this.Height = ((PBInt)(60));
						this.TextSize = ((PBInt)(-8));
						this.Weight = ((PBInt)(400));
						this.FontCharSet = ((PBFontCharSetValue)(PBFontCharSet.PBAnsiCharSet));
						this.FontPitch = ((PBFontPitchValue)(PBFontPitch.PBVariablePitch));
						this.FontFamily = ((PBFontFamilyValue)(PBFontFamily.PBSwissFamily));
						this.FaceName = ((PBString)("MS Sans Serif"));
						this.TextColor = ((PBLong)(33554432));
						this.BackColor = ((PBLong)(67108864));
						this.Text = ((PBString)("Union"));
						this.FocusRectangle = false;
						base.OnInitialUpdate();
					}
					
					// All setup is delegated to _init, which runs exactly once per instance.
					public c__st_8()
					{
						this._init();
					}
				}
				
				/// <summary>
				/// TabOrder 20 is higher than the edit's 10, so keyboard focus reaches the edit
				/// before this button.
				/// </summary>
				[PBFieldInfoCollectionAttribute(new object[]{"X", 1961, typeof(PBInt), "Y", 44, typeof(PBInt), "Width", 119, typeof(PBInt), "Height", 76, typeof(PBInt), "TabOrder", 20, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 700, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "Text", "...", typeof(PBString)})]
				public class c__cb_11 : Sybase.PowerBuilder.Win.PBCommandButton
				{
					[PBEventAttribute("clicked")]
					[PBEventTokenAttribute(PBEventTokens.PBM_CLICKED)]
					public override Sybase.PowerBuilder.PBLong clicked()
					{
						// The cast expects the button to sit directly on the tab page; placed in
						// any other container, it throws InvalidCastException before the dialog
						// opens.
						c__w_lanvifen.c__tab_m.c__tp_medico _this = (c__w_lanvifen.c__tab_m.c__tp_medico)this.Parent;
						PBString ls_pathname = PBString.DefaultValue;
						PBString ls_filename = PBString.DefaultValue;
						PBInt li_rtn = PBInt.DefaultValue;
						PBLong _l_ = PBLong.DefaultValue;
						// Opens the file dialog with an all-files filter and fills ls_pathname
						// with the full path and ls_filename with the bare name, both passed by
						// ref.
						li_rtn = Sybase.PowerBuilder.Win.PBSystemFunctions.GetFileOpenName(new PBString("Fichier document"), ref ls_pathname, ref ls_filename, new PBString("*.*"), new PBString("Tous les fichiers (*.*),*.*"));
						// Only a return of 1 counts as a selection; any other value, such as a
						// cancelled dialog, leaves the edit's current text unchanged.
						if (li_rtn == (PBInt)(1))
						{
							// The full path is stored, not ls_filename, so later readers of
							// sle_medico get a complete location.
							_this.sle_medico.Text = ls_pathname;
						}
						// Returns 0 whether or not a file was chosen.
						return new PBLong(0);
					}
					
					private void _init()
					{
						this.X = ((PBInt)(1961));
						this.Y = ((PBInt)(44));
						this.Width = ((PBInt)(119));
						this.Height = ((PBInt)(76));
						this.TabOrder = ((PBInt)(20));
						this.TextSize = ((PBInt)(-8));
						this.Weight = ((PBInt)(700));
						this.FontCharSet = ((PBFontCharSetValue)(PBFontCharSet.PBAnsiCharSet));
						this.FontPitch = ((PBFontPitchValue)(PBFontPitch.PBVariablePitch));
						this.FontFamily = ((PBFontFamilyValue)(PBFontFamily.PBSwissFamily));
						this.FaceName = ((PBString)("MS Sans Serif"));
						this.Text = ((PBString)("..."));
						// The handler is attached inside _init, so a click runs clicked once;
						// attaching it a second time would run it twice per click.
						this.ClickedEvent += new Sybase.PowerBuilder.PBM_EventHandler(this.clicked);
						base.OnInitialUpdate();
					}
					
					public c__cb_11()
					{
						this._init();
					}
				}
				
				/// <summary>
				/// The edit starts with a hard-coded path as its text, and keeps that text until
				/// the button replaces it or the user types over it.
				/// </summary>
				[PBFieldInfoCollectionAttribute(new object[]{"X", 279, typeof(PBInt), "Y", 44, typeof(PBInt), "Width", 1659, typeof(PBInt), "Height", 80, typeof(PBInt), "TabOrder", 10, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "Text", "C:\\pbf.32\\melvitia\\PB11\\LanviFen\\test_docs\\410000.txt", typeof(PBString)})]
				public class c__sle_medico : Sybase.PowerBuilder.Win.PBSingleLineEdit
				{
					private void _init()
					{
						this.X = ((PBInt)(279));
						this.Y = ((PBInt)(44));
						this.Width = ((PBInt)(1659));
						this.Height = ((PBInt)(80));
						this.TabOrder = ((PBInt)(10));
						this.TextSize = ((PBInt)(-8));
						this.Weight = ((PBInt)(400));
						this.FontCharSet = ((PBFontCharSetValue)(PBFontCharSet.PBAnsiCharSet));
						this.FontPitch = ((PBFontPitchValue)(PBFontPitch.PBVariablePitch));
						this.FontFamily = ((PBFontFamilyValue)(PBFontFamily.PBSwissFamily));
						this.FaceName = ((PBString)("MS Sans Serif"));
						this.TextColor = ((PBLong)(33554432));
						this.Text = ((PBString)("C:\\pbf.32\\melvitia\\PB11\\LanviFen\\test_docs\\410000.txt"));
						// The lowered border style is set only here in _init; the attribute above
						// does not list it.
						this.BorderStyle = ((PBBorderStyleValue)(PBBorderStyle.PBStyleLowered));
						base.OnInitialUpdate();
					}
					
					public c__sle_medico()
					{
						this._init();
					}
				}
				
				[PBFieldInfoCollectionAttribute(new object[]{"X", 55, typeof(PBInt), "Y", 56, typeof(PBInt), "Width", 178, typeof(PBInt), "Height", 60, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "BackColor", 67108864, typeof(PBLong), "Text", "Fichier", typeof(PBString), "FocusRectangle", false, typeof(PBBoolean)})]
				public class c__st_7 : Sybase.PowerBuilder.Win.PBStaticText
				{
					private void _init()
					{
						this.X = ((PBInt)(55));
						this.Y = ((PBInt)(56));
						this.Width = ((PBInt)(178));
						this.Height = ((PBInt)(60));
						this.TextSize = ((PBInt)(-8));
						this.Weight = ((PBInt)(400));
						this.FontCharSet = ((PBFontCharSetValue)(PBFontCharSet.PBAnsiCharSet));
						this.FontPitch = ((PBFontPitchValue)(PBFontPitch.PBVariablePitch));
						this.FontFamily = ((PBFontFamilyValue)(PBFontFamily.PBSwissFamily));
						this.FaceName = ((PBString)("MS Sans Serif"));
						this.TextColor = ((PBLong)(33554432));
						this.BackColor = ((PBLong)(67108864));
						this.Text = ((PBString)("Fichier"));
						this.FocusRectangle = false;
						base.OnInitialUpdate();
					}
					
					public c__st_7()
					{
						this._init();
					}
				}
			}
		}
		
		/// <summary>
		/// Unlike the controls above, this DataWindow belongs to the window itself rather than to
		/// the tab page.
		/// </summary>
		[PBFieldInfoCollectionAttribute(new object[]{"X", 23, typeof(PBInt), "Y", 8, typeof(PBInt), "Width", 2962, typeof(PBInt), "Height", 472, typeof(PBInt), "TabOrder", 10, typeof(PBInt), "Title", "none", typeof(PBString), "DataObject", "d_lanvifen_param", typeof(PBString), "Border", false, typeof(PBBoolean), "LiveScroll", true, typeof(PBBoolean)})]
		public class c__dw_1 : Sybase.PowerBuilder.Win.PBDataWindow
		{
			private void _init()
			{
				this.X = ((PBInt)(23));
				this.Y = ((PBInt)(8));
				this.Width = ((PBInt)(2962));
				this.Height = ((PBInt)(472));
				this.TabOrder = ((PBInt)(10));
				this.Title = ((PBString)("none"));
				// Setting DataObject binds the control to the named DataWindow object; nothing
				// here retrieves rows, so the control stays empty until other code loads data.
				this.DataObject = ((PBString)("d_lanvifen_param"));
				this.Border = false;
				this.LiveScroll = true;
				base.OnInitialUpdate();
			}
			
			public c__dw_1()
			{
				this._init();
			}
		}
	}
