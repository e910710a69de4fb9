// Stand-in for the visual objects of the PowerBuilder .NET runtime (Sybase.PowerBuilder.Win): window,
// tab with its user-object pages, command button, single/multi-line edit, static text, drawn with
// Windows Forms. Positions and sizes are PowerBuilder units, turned into pixels (1/32 of the system
// font's 7-pixel average width across, 1/64 of its 16-pixel height down).
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Sybase.PowerBuilder
{
	public delegate PBLong PBM_EventHandler();
	public delegate PBLong PBEventHandler();
}

namespace Sybase.PowerBuilder.Win
{
	public abstract class PBGraphicObject
	{
		public readonly System.Windows.Forms.Control WinControl;
		PBGraphicObject parent;
		PBInt x = new PBInt(0), y = new PBInt(0), width = new PBInt(0), height = new PBInt(0);
		PBLong backColor = new PBLong(67108864);
		// The Control array: the objects that create placed on this one.
		public PBUnboundedArray Control = new PBUnboundedArray(typeof(PBGraphicObject));

		protected PBGraphicObject(System.Windows.Forms.Control c)
		{
			WinControl = c;
		}

		public PBGraphicObject Parent { get { return parent; } }

		public static int XPixels(int units) { return units * 7 / 32; }
		public static int YPixels(int units) { return units / 4; }

		public PBInt X { get { return x; } set { x = value; WinControl.Left = XPixels((int)value); } }
		public PBInt Y { get { return y; } set { y = value; WinControl.Top = YPixels((int)value); } }
		public virtual PBInt Width { get { return width; } set { width = value; WinControl.Width = XPixels((int)value); } }
		public virtual PBInt Height { get { return height; } set { height = value; WinControl.Height = YPixels((int)value); } }
		public PBLong BackColor { get { return backColor; } set { backColor = value; if (ToColor((long)value) != Color.Transparent) WinControl.BackColor = ToColor((long)value); } }

		// A PowerBuilder colour: 0x00BBGGRR, or one of the system colours above 0x01000000.
		public static Color ToColor(long color)
		{
			switch (color)
			{
				case 33554432: return SystemColors.WindowText;
				case 67108864: return SystemColors.Control;
				case 536870912: return Color.Transparent;
				case 1073741824: return SystemColors.Window;
			}
			// Only these four system colour codes are mapped; any other number is split as
			// 0x00BBGGRR. So a PowerBuilder system colour such as Application Workspace
			// (268435456, 0x10000000) comes out as black (0, 0, 0) here, where PowerBuilder shows
			// the system's colour.
			return Color.FromArgb((int)(color & 0xFF), (int)((color >> 8) & 0xFF), (int)((color >> 16) & 0xFF));
		}

		[PBEvent("create")]
		public virtual void create() { }
		[PBEvent("destroy")]
		public virtual void destroy() { }

		// CREATE of a control class nested in this object's class, placed on parent.
		public object CreateInstance(PBGraphicObject parent, string className)
		{
			Type type = null;
			for (Type t = GetType(); t != null && type == null; t = t.BaseType)
				type = t.GetNestedType(className, BindingFlags.Public | BindingFlags.NonPublic);
			if (type == null) throw new ArgumentException("no class " + className + " in " + GetType().Name);
			PBGraphicObject o = (PBGraphicObject)Activator.CreateInstance(type);
			o.parent = parent;
			parent.AddChild(o);
			o.create();
			return o;
		}

		protected virtual void AddChild(PBGraphicObject child)
		{
			WinControl.Controls.Add(child.WinControl);
		}

		public void OnInitialUpdate()
		{
			ApplyFont();
		}

		protected virtual void ApplyFont() { }

		public PBInt SetFocus()
		{
			// Always returns 1 here, even when the control cannot take the focus, whereas
			// PowerBuilder's SetFocus returns -1 on error.
			WinControl.Focus();
			return new PBInt(1);
		}
	}

	// Any control that can sit on a window or a user object.
	public abstract class PBDragObject : PBGraphicObject
	{
		PBString text = new PBString(""), faceName = new PBString("MS Sans Serif");
		PBInt textSize = new PBInt(-8), weight = new PBInt(400), tabOrder = new PBInt(0);
		PBLong textColor = new PBLong(33554432);

		protected PBDragObject(System.Windows.Forms.Control c) : base(c) { }

		public virtual PBString Text { get { return text; } set { text = value; WinControl.Text = (string)value ?? ""; } }
		public PBInt TabOrder { get { return tabOrder; } set { tabOrder = value; WinControl.TabIndex = (int)value; WinControl.TabStop = (int)value > 0; } }
		public PBInt TextSize { get { return textSize; } set { textSize = value; } }
		public PBInt Weight { get { return weight; } set { weight = value; } }
		public PBString FaceName { get { return faceName; } set { faceName = value; } }
		/// <summary>
		/// FontCharSet, FontFamily and BorderStyle are only stored in this stub and change nothing
		/// on screen, unlike PowerBuilder, which draws with them.
		/// </summary>
		public PBFontCharSetValue FontCharSet { get; set; }
		public PBFontPitchValue FontPitch { get; set; }
		public PBFontFamilyValue FontFamily { get; set; }
		public PBLong TextColor { get { return textColor; } set { textColor = value; WinControl.ForeColor = ToColor((long)value); } }
		public PBBorderStyleValue BorderStyle { get; set; }

		// Negative TextSize is points; Weight 700 is bold.
		protected override void ApplyFont()
		{
			// Here any TextSize is taken as points with its sign dropped, so 12 and -12 give the
			// same font, whereas PowerBuilder reads a positive TextSize as pixels. FaceName,
			// TextSize and Weight also take effect only when OnInitialUpdate runs, not whenever
			// they are set as in PowerBuilder.
			int size = Math.Abs((int)textSize);
			FontStyle style = (int)weight >= 700 ? FontStyle.Bold : FontStyle.Regular;
			WinControl.Font = FontPitch.Value == PBFontPitch.FixedPitch
				? new Font(System.Drawing.FontFamily.GenericMonospace, size, style)
				: new Font((string)faceName ?? "MS Sans Serif", size, style);
		}
	}

	public class PBWindow : PBGraphicObject
	{
		static readonly System.Collections.Generic.Dictionary<long, PBWindow> windows = new System.Collections.Generic.Dictionary<long, PBWindow>();
		PBString title = new PBString("");
		long handle;
		bool hidden, closing;

		public PBWindow() : base(new Form())
		{
			Form.StartPosition = FormStartPosition.Manual;
			Form.FormBorderStyle = FormBorderStyle.FixedSingle;
			Form.ControlBox = Form.MinimizeBox = Form.MaximizeBox = false;
			// the window's native handle exists from creation on, so messages can reach it hidden
			IntPtr native = Form.Handle;
			// closed from its control menu: the same close as Close(window)
			Form.FormClosing += (s, e) => { if (!closing) { e.Cancel = true; DoClose(); } };
		}

		public Form Form { get { return (Form)WinControl; } }

		public PBString Title { get { return title; } set { title = value; Form.Text = (string)value ?? ""; } }
		public PBBoolean TitleBar { get { return new PBBoolean(Form.FormBorderStyle != FormBorderStyle.None); } set { Form.FormBorderStyle = (bool)value ? FormBorderStyle.FixedSingle : FormBorderStyle.None; } }
		public PBBoolean ControlMenu { get { return new PBBoolean(Form.ControlBox); } set { Form.ControlBox = (bool)value; } }
		public PBBoolean MinBox { get { return new PBBoolean(Form.MinimizeBox); } set { Form.MinimizeBox = (bool)value; } }
		public PBBoolean Center { get { return new PBBoolean(Form.StartPosition == FormStartPosition.CenterScreen); } set { Form.StartPosition = (bool)value ? FormStartPosition.CenterScreen : FormStartPosition.Manual; } }
		public PBBoolean Visible { get { return new PBBoolean(Form.Visible); } }
		public override PBInt Width { get { return base.Width; } set { base.Width = value; Form.ClientSize = new Size(XPixels((int)value), Form.ClientSize.Height); } }
		public override PBInt Height { get { return base.Height; } set { base.Height = value; Form.ClientSize = new Size(Form.ClientSize.Width, YPixels((int)value)); } }

		[PBEvent("open")]
		public virtual PBLong open() { return new PBLong(0); }
		[PBEvent("close")]
		public virtual PBLong close() { return new PBLong(0); }

		public PBInt Hide()
		{
			hidden = true;
			Form.Hide();
			return new PBInt(1);
		}

		public PBInt Show()
		{
			hidden = false;
			Form.Show();
			return new PBInt(1);
		}

		// The number other programs post to (see PBWindowMessages); the window is found by its title.
		public long Handle
		{
			get
			{
				if (handle == 0)
				{
					handle = PBWindowMessages.Register((string)title, Deliver);
					lock (windows) windows[handle] = this;
				}
				return handle;
			}
		}

		public static PBWindow FromHandle(long handle)
		{
			PBWindow w;
			lock (windows) return windows.TryGetValue(handle, out w) ? w : null;
		}

		void Deliver(int message, long wparam, long lparam)
		{
			try { Form.BeginInvoke(new Action(() => TriggerMessage(message, wparam, lparam))); }
			catch (InvalidOperationException) { }
		}

		// Runs the user event whose PBEventToken is message - 945 (pm_icon_event 80 <- 1025, ...).
		public bool TriggerMessage(int message, long wparam, long lparam)
		{
			foreach (MethodInfo m in GetType().GetMethods())
				foreach (CustomAttributeData a in m.GetCustomAttributesData())
					if (a.AttributeType == typeof(PBEventTokenAttribute) && Convert.ToInt32(a.ConstructorArguments[0].Value) == message - 945
						&& m.GetParameters().Length == 2)
					{
						// an event that fails is reported and the window goes on with the next message
						try { m.Invoke(this, new object[] { new PBULong((uint)wparam), new PBLong((int)lparam) }); }
						catch (TargetInvocationException e) { Console.Error.WriteLine(m.Name + ": " + e.InnerException); }
						return true;
					}
			return false;
		}

		// Open: create event, open event, then shown unless the open event hid it.
		internal void DoOpen()
		{
			create();
			long h = Handle;
			open();
			if (!hidden) Form.Show();
		}

		// Close: close event, the window leaves the screen and its message queue; the application
		// ends with its last window.
		internal void DoClose()
		{
			closing = true;
			close();
			destroy();
			if (handle != 0)
			{
				PBWindowMessages.Unregister(handle);
				lock (windows) windows.Remove(handle);
			}
			Form.Close();
			Form.Dispose();
			lock (windows) if (windows.Count == 0) Application.Exit();
		}
	}

	public class PBUserObject : PBGraphicObject
	{
		PBString text = new PBString("");

		public PBUserObject() : base(new TabPage()) { }

		public PBString Text { get { return text; } set { text = value; WinControl.Text = (string)value ?? ""; } }
		public PBLong TabTextColor { get; set; }
		public PBLong PictureMaskColor { get; set; }
	}

	public class PBTab : PBDragObject
	{
		PBInt selectedTab = new PBInt(1);

		public PBTab() : base(new TabControl()) { }

		TabControl Tabs { get { return (TabControl)WinControl; } }

		public PBBoolean FixedWidth { get { return new PBBoolean(Tabs.SizeMode == TabSizeMode.Fixed); } set { Tabs.SizeMode = (bool)value ? TabSizeMode.Fixed : TabSizeMode.Normal; } }
		/// <summary>
		/// RaggedRight and FocusOnButtonDown are only stored in this stub and do not change how the
		/// tab looks or behaves, unlike PowerBuilder.
		/// </summary>
		public PBBoolean RaggedRight { get; set; }
		public PBBoolean FocusOnButtonDown { get; set; }
		public PBInt SelectedTab
		{
			get { return selectedTab; }
			set { selectedTab = value; if ((int)value >= 1 && (int)value <= Tabs.TabCount) Tabs.SelectedIndex = (int)value - 1; }
		}

		protected override void AddChild(PBGraphicObject child)
		{
			Tabs.TabPages.Add((TabPage)child.WinControl);
			if (Tabs.TabCount == (int)selectedTab) Tabs.SelectedIndex = Tabs.TabCount - 1;
		}
	}

	public class PBCommandButton : PBDragObject
	{
		public event PBM_EventHandler ClickedEvent;

		public PBCommandButton() : base(new Button())
		{
			WinControl.Click += (s, e) => { if (ClickedEvent != null) ClickedEvent(); };
		}

		[PBEvent("clicked")]
		public virtual PBLong clicked() { return new PBLong(0); }
	}

	public class PBSingleLineEdit : PBDragObject
	{
		public PBSingleLineEdit() : base(new TextBox()) { }

		public override PBString Text { get { return new PBString(WinControl.Text); } set { base.Text = value; } }
	}

	public class PBMultiLineEdit : PBDragObject
	{
		public PBMultiLineEdit() : base(new TextBox { Multiline = true }) { }

		public override PBString Text { get { return new PBString(WinControl.Text); } set { base.Text = value; } }
		public PBBoolean VScrollBar
		{
			get { return new PBBoolean(((TextBox)WinControl).ScrollBars != ScrollBars.None); }
			set { ((TextBox)WinControl).ScrollBars = (bool)value ? ScrollBars.Vertical : ScrollBars.None; }
		}
	}

	public class PBStaticText : PBDragObject
	{
		public PBStaticText() : base(new Label()) { }

		public PBBoolean FocusRectangle { get; set; }
	}
}
