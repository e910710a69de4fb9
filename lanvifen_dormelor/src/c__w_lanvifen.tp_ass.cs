/*
 * Builds one tab page of the c__w_lanvifen window's c__tab_m tab, laying out three label-and-edit
 * pairs in a single row: st_1 with sle_nat, st_2 with sle_mat, and st_3 with sle_mut. Each nested
 * control class, like the page itself, gets its fixed geometry, font and colours in a private
 * _init that its constructor calls, and each _init ends with OnInitialUpdate. The edits' tab order
 * (20, 30, 40) runs left to right across the row, while the labels take no tab order. The page's
 * _init sets only the page's own properties and does not create or attach the child controls.
 */
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;

public partial class c__w_lanvifen : PBWindow
{
    public partial class c__tab_m : PBTab
    {
        public partial class c__tp_ass : PBUserObject
        {
            /// <summary>
            /// The control fields start as null, and nothing in this class assigns them, so any
            /// code that reads one before it is set elsewhere gets null.
            /// </summary>
            public c__sle_mut sle_mut = null;

            public c__sle_mat sle_mat = null;

            public c__sle_nat sle_nat = null;

            public c__st_3 st_3 = null;

            public c__st_2 st_2 = null;

            public c__st_1 st_1 = null;

            public c__cb_4 cb_4 = null;

            public c__cb_3 cb_3 = null;

            /// <summary>
            /// Construction does all setup through _init, so a page exists with its final geometry
            /// and caption as soon as the constructor returns.
            /// </summary>
            public c__tp_ass()
            {
                _init();
            }

            private void _init()
            {
                // The page sits at X 18, Y 100 inside the tab and is 2926 wide; the rightmost
                // control, sle_mut, ends at 1943 + 165 = 2108, leaving room to its right.
                this.X = new PBInt(18);
                this.Y = new PBInt(100);
                this.Width = new PBInt(2926);
                this.Height = new PBInt(572);
                this.BackColor = new PBLong(67108864);
                // This Text is the caption shown on the page's tab, and TabTextColor below colours
                // that caption.
                this.Text = new PBString("Assurabilité");
                this.TabTextColor = new PBLong(33554432);
                this.PictureMaskColor = new PBLong(536870912);
                // OnInitialUpdate runs only after every property above is assigned, so anything it
                // does sees the final size, colours and caption; moving it earlier would expose
                // defaults.
                this.OnInitialUpdate();
            }

            /// <summary>
            /// The attribute repeats most of the values _init assigns (not the font family, pitch,
            /// charset or border style), so a layout change made in only one place leaves the two
            /// disagreeing.
            /// </summary>
            [PBFieldInfoCollection("X", 1943, typeof(PBInt), "Y", 44, typeof(PBInt), "Width", 165, typeof(PBInt), "Height", 80, typeof(PBInt), "TabOrder", 40, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong))]
            public class c__sle_mut : PBSingleLineEdit
            {
                /// <summary>
                /// sle_mut is the rightmost edit; its X of 1943 equals st_3's X 1733 plus width
                /// 210, so the label ends exactly where the edit begins.
                /// </summary>
                private void _init()
                {
                    this.X = new PBInt(1943);
                    this.Y = new PBInt(44);
                    this.Width = new PBInt(165);
                    this.Height = new PBInt(80);
                    // TabOrder 40 is the highest of the three edits, so keyboard focus reaches
                    // this field last.
                    this.TabOrder = new PBInt(40);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    // The lowered border is set on each edit but not on the labels, which visually
                    // separates input fields from their captions.
                    this.BorderStyle = new PBBorderStyleValue(PBBorderStyle.StyleLowered);
                    this.OnInitialUpdate();
                }

                public c__sle_mut()
                {
                    _init();
                }
            }

            /// <summary>
            /// sle_mat follows st_2: 859 + 283 = 1142, one unit before this edit's X of 1143.
            /// </summary>
            [PBFieldInfoCollection("X", 1143, typeof(PBInt), "Y", 44, typeof(PBInt), "Width", 462, typeof(PBInt), "Height", 80, typeof(PBInt), "TabOrder", 30, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong))]
            public class c__sle_mat : PBSingleLineEdit
            {
                private void _init()
                {
                    this.X = new PBInt(1143);
                    this.Y = new PBInt(44);
                    this.Width = new PBInt(462);
                    // Edits are 80 high starting at Y 44 while labels are 60 high at Y 52, so
                    // their vertical centres land at 84 and 82 and the text lines up across the
                    // row.
                    this.Height = new PBInt(80);
                    // TabOrder 30 places this field between sle_nat (20) and sle_mut (40).
                    this.TabOrder = new PBInt(30);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    this.BorderStyle = new PBBorderStyleValue(PBBorderStyle.StyleLowered);
                    this.OnInitialUpdate();
                }

                public c__sle_mat()
                {
                    _init();
                }
            }

            /// <summary>
            /// sle_nat is the first edit in the row and the only control here whose attribute and
            /// _init give it starting text.
            /// </summary>
            [PBFieldInfoCollection("X", 311, typeof(PBInt), "Y", 44, typeof(PBInt), "Width", 393, typeof(PBInt), "Height", 80, typeof(PBInt), "TabOrder", 20, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "Text", "12345678901", typeof(PBString))]
            public class c__sle_nat : PBSingleLineEdit
            {
                private void _init()
                {
                    this.X = new PBInt(311);
                    this.Y = new PBInt(44);
                    this.Width = new PBInt(393);
                    this.Height = new PBInt(80);
                    // TabOrder 20 is the lowest, so this field takes focus first among the three
                    // edits.
                    this.TabOrder = new PBInt(20);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    // The field opens already holding this 11-character text, so any code reading
                    // Text before the user types receives it rather than an empty string.
                    this.Text = new PBString("12345678901");
                    this.BorderStyle = new PBBorderStyleValue(PBBorderStyle.StyleLowered);
                    this.OnInitialUpdate();
                }

                public c__sle_nat()
                {
                    _init();
                }
            }

            /// <summary>
            /// st_3 captions sle_mut; as a static text it has no TabOrder, so tabbing skips it.
            /// </summary>
            [PBFieldInfoCollection("X", 1733, typeof(PBInt), "Y", 52, typeof(PBInt), "Width", 210, typeof(PBInt), "Height", 60, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "BackColor", 67108864, typeof(PBLong), "Text", "Mutuelle", typeof(PBString), "FocusRectangle", false, typeof(PBBoolean))]
            public class c__st_3 : PBStaticText
            {
                private void _init()
                {
                    this.X = new PBInt(1733);
                    this.Y = new PBInt(52);
                    this.Width = new PBInt(210);
                    this.Height = new PBInt(60);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    this.BackColor = new PBLong(67108864);
                    this.Text = new PBString("Mutuelle");
                    // FocusRectangle is turned off on every label here, so no focus outline is
                    // drawn around them.
                    this.FocusRectangle = new PBBoolean(false);
                    this.OnInitialUpdate();
                }

                public c__st_3()
                {
                    _init();
                }
            }

            /// <summary>
            /// st_2 captions sle_mat and shares st_1's width of 283, wider than st_3's 210 to fit
            /// its longer caption.
            /// </summary>
            [PBFieldInfoCollection("X", 859, typeof(PBInt), "Y", 52, typeof(PBInt), "Width", 283, typeof(PBInt), "Height", 60, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "BackColor", 67108864, typeof(PBLong), "Text", "N° Affiliation", typeof(PBString), "FocusRectangle", false, typeof(PBBoolean))]
            public class c__st_2 : PBStaticText
            {
                private void _init()
                {
                    // Moving this X without also moving sle_mat breaks the flush join at 1142/1143
                    // described on sle_mat.
                    this.X = new PBInt(859);
                    this.Y = new PBInt(52);
                    this.Width = new PBInt(283);
                    this.Height = new PBInt(60);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    this.BackColor = new PBLong(67108864);
                    this.Text = new PBString("N° Affiliation");
                    this.FocusRectangle = new PBBoolean(false);
                    this.OnInitialUpdate();
                }

                public c__st_2()
                {
                    _init();
                }
            }

            /// <summary>
            /// st_1 is the leftmost control in the row, starting at X 32, and captions sle_nat.
            /// </summary>
            [PBFieldInfoCollection("X", 32, typeof(PBInt), "Y", 52, typeof(PBInt), "Width", 283, typeof(PBInt), "Height", 60, typeof(PBInt), "TextSize", -8, typeof(PBInt), "Weight", 400, typeof(PBInt), "FaceName", "MS Sans Serif", typeof(PBString), "TextColor", 33554432, typeof(PBLong), "BackColor", 67108864, typeof(PBLong), "Text", "N° National", typeof(PBString), "FocusRectangle", false, typeof(PBBoolean))]
            public class c__st_1 : PBStaticText
            {
                private void _init()
                {
                    this.X = new PBInt(32);
                    this.Y = new PBInt(52);
                    // With X 32 and width 283 this label reaches 315, slightly past sle_nat's X of
                    // 311, so the two overlap by 4 units.
                    this.Width = new PBInt(283);
                    this.Height = new PBInt(60);
                    this.TextSize = new PBInt(-8);
                    this.Weight = new PBInt(400);
                    this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.ANSI);
                    this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
                    this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
                    this.FaceName = new PBString("MS Sans Serif");
                    this.TextColor = new PBLong(33554432);
                    this.BackColor = new PBLong(67108864);
                    this.Text = new PBString("N° National");
                    this.FocusRectangle = new PBBoolean(false);
                    // As in every other _init here, OnInitialUpdate is the last call so it
                    // observes the finished caption and colours.
                    this.OnInitialUpdate();
                }

                public c__st_1()
                {
                    _init();
                }
            }
        }
    }
}
