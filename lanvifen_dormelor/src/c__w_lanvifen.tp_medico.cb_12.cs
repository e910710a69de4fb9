/*
 * Nested PowerBuilder control classes for tab pages of the c__w_lanvifen window: a caption label
 * on c__tp_fact, and the c__tp_medico page with its text boxes and send button. The page's create
 * event builds its six child controls and registers them in its Control array, and destroy hands
 * each one back to the current session. A click on the button commits pending edits in the
 * window's dw_1 and reads eleven string settings from it. It takes the union code and file name
 * from the page's two text boxes and passes everything to ExecuterEnvoiDocumentASync. The returned
 * RetourDocument decides whether a response line or an error line is appended to the window's
 * mle_msg log.
 */
using System;

public partial class c__w_lanvifen : Sybase.PowerBuilder.Win.PBWindow
{
  public partial class c__tab_m : Sybase.PowerBuilder.Win.PBTab
  {
    public partial class c__tp_fact : Sybase.PowerBuilder.Win.PBUserObject
    {
      /// <summary>
      /// The attribute repeats the values that _init assigns below, so a change to position, size,
      /// font or caption has to be made in both places to stay consistent.
      /// </summary>
      [Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new Object[] {"X",55,typeof(Sybase.PowerBuilder.PBInt),"Y",56,typeof(Sybase.PowerBuilder.PBInt),"Width",393,typeof(Sybase.PowerBuilder.PBInt),"Height",60,typeof(Sybase.PowerBuilder.PBInt),"TextSize",-8,typeof(Sybase.PowerBuilder.PBInt),"Weight",400,typeof(Sybase.PowerBuilder.PBInt),"FaceName","MS Sans Serif",typeof(Sybase.PowerBuilder.PBString),"TextColor",33554432,typeof(Sybase.PowerBuilder.PBLong),"BackColor",67108864,typeof(Sybase.PowerBuilder.PBLong),"Text","Fichier facturation",typeof(Sybase.PowerBuilder.PBString),"FocusRectangle",false,typeof(Sybase.PowerBuilder.PBBoolean)})]
      public class c__st_5 : Sybase.PowerBuilder.Win.PBStaticText
      {
        // Assigns every layout and font property, then calls OnInitialUpdate last, once the
        // complete set of values is in place.
        private void _init()
        {
          X = new Sybase.PowerBuilder.PBInt(55);
          Y = new Sybase.PowerBuilder.PBInt(56);
          Width = new Sybase.PowerBuilder.PBInt(393);
          Height = new Sybase.PowerBuilder.PBInt(60);
          // A negative TextSize follows the PowerBuilder convention of a size in points, here 8,
          // rather than in pixels.
          TextSize = new Sybase.PowerBuilder.PBInt(-8);
          Weight = new Sybase.PowerBuilder.PBInt(400);
          FontCharSet = new Sybase.PowerBuilder.PBFontCharSetValue(Sybase.PowerBuilder.PBFontCharSet.Ansi);
          FontPitch = new Sybase.PowerBuilder.PBFontPitchValue(Sybase.PowerBuilder.PBFontPitch.Variable);
          FontFamily = new Sybase.PowerBuilder.PBFontFamilyValue(Sybase.PowerBuilder.PBFontFamily.Swiss);
          FaceName = new Sybase.PowerBuilder.PBString("MS Sans Serif");
          TextColor = new Sybase.PowerBuilder.PBLong(33554432);
          BackColor = new Sybase.PowerBuilder.PBLong(67108864);
          Text = new Sybase.PowerBuilder.PBString("Fichier facturation");
          FocusRectangle = new Sybase.PowerBuilder.PBBoolean(false);

          this.OnInitialUpdate();
        }
        // Each new label gets its whole property set through _init at construction time.
        public c__st_5()
        {
          this._init();
        }
      }
    }

    [Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new Object[] {"X",18,typeof(Sybase.PowerBuilder.PBInt),"Y",100,typeof(Sybase.PowerBuilder.PBInt),"Width",2926,typeof(Sybase.PowerBuilder.PBInt),"Height",572,typeof(Sybase.PowerBuilder.PBInt),"BackColor",67108864,typeof(Sybase.PowerBuilder.PBLong),"Text","Medico-Admin",typeof(Sybase.PowerBuilder.PBString),"TabTextColor",33554432,typeof(Sybase.PowerBuilder.PBLong),"PictureMaskColor",536870912,typeof(Sybase.PowerBuilder.PBLong)})]
    public partial class c__tp_medico : Sybase.PowerBuilder.Win.PBUserObject
    {
      // Child control references stay null until create runs; the click handler reaches sle_union2
      // and sle_medico through these fields, so it relies on create having run first.
      public c__cb_12 cb_12 = null;

      public c__sle_union2 sle_union2 = null;

      public c__st_8 st_8 = null;

      public c__cb_11 cb_11 = null;

      // sle_medico supplies the file name that cb_12 passes to the send call and writes into the
      // log header.
      public c__sle_medico sle_medico = null;

      public c__st_7 st_7 = null;
      // Instantiates the six children by class name, then installs them into the page's Control
      // array.
      [Sybase.PowerBuilder.PBEventAttribute("create")]
      public override void create()
      {
        this.cb_12 = (c__cb_12)this.CreateInstance(this, "c__cb_12");
        this.sle_union2 = (c__sle_union2)this.CreateInstance(this, "c__sle_union2");
        this.st_8 = (c__st_8)this.CreateInstance(this, "c__st_8");
        this.cb_11 = (c__cb_11)this.CreateInstance(this, "c__cb_11");
        this.sle_medico = (c__sle_medico)this.CreateInstance(this, "c__sle_medico");
        this.st_7 = (c__st_7)this.CreateInstance(this, "c__st_7");
        // The array is bounded 1 to 6, following PowerBuilder's one-based arrays, and lists
        // exactly the six controls created above. Adding a control means raising the upper bound
        // as well as adding it here, in create and in destroy.
        this.Control.AssignFrom(new Sybase.PowerBuilder.PBBoundedArray(
          typeof(Sybase.PowerBuilder.Win.PBDragObject), 
          new Sybase.PowerBuilder.PBArray.ArrayBounds(new int[] {1, 6}), new Sybase.PowerBuilder.Win.PBDragObject[] {this.cb_12,
          this.sle_union2,
          this.st_8,
          this.cb_11,
          this.sle_medico,
          this.st_7}));
      }

      // Releases each of the six children through the current PowerBuilder session, in the same
      // order they were created; the fields are not reset to null afterwards.
      [Sybase.PowerBuilder.PBEventAttribute("destroy")]
      public override void destroy()
      {
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.cb_12);
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.sle_union2);
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.st_8);
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.cb_11);
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.sle_medico);
        ((Sybase.PowerBuilder.IPBSession)Sybase.PowerBuilder.Win.PBSession.CurrentSession).DestroyObject(this.st_7);
      }
      // Construction only applies the page's own properties; the child controls come from the
      // create event.
      public c__tp_medico()
      {
        this._init();
      }
      // Sets the tab page's position, size, caption and colours, then triggers OnInitialUpdate
      // once all of them are assigned.
      private void _init()
      {
        X = new Sybase.PowerBuilder.PBInt(18);
        Y = new Sybase.PowerBuilder.PBInt(100);
        Width = new Sybase.PowerBuilder.PBInt(2926);
        Height = new Sybase.PowerBuilder.PBInt(572);
        BackColor = new Sybase.PowerBuilder.PBLong(67108864);
        Text = new Sybase.PowerBuilder.PBString("Medico-Admin");
        TabTextColor = new Sybase.PowerBuilder.PBLong(33554432);
        PictureMaskColor = new Sybase.PowerBuilder.PBLong(536870912);
        this.OnInitialUpdate();
      }
      // Button captioned "Envoyer fichier" with TabOrder 20, so it comes before sle_union2
      // (TabOrder 30) in keyboard order.
      [Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new Object[] {"X",55,typeof(Sybase.PowerBuilder.PBInt),"Y",280,typeof(Sybase.PowerBuilder.PBInt),"Width",494,typeof(Sybase.PowerBuilder.PBInt),"Height",96,typeof(Sybase.PowerBuilder.PBInt),"TabOrder",20,typeof(Sybase.PowerBuilder.PBInt),"TextSize",-8,typeof(Sybase.PowerBuilder.PBInt),"Weight",400,typeof(Sybase.PowerBuilder.PBInt),"FaceName","MS Sans Serif",typeof(Sybase.PowerBuilder.PBString),"Text","Envoyer fichier",typeof(Sybase.PowerBuilder.PBString)})]
      public class c__cb_12 : Sybase.PowerBuilder.Win.PBCommandButton
      {
        // Runs on a click through the handler hooked up in _init. It waits for the RetourDocument
        // returned by the send call before writing to the log, and it returns 0 in every case.
        [Sybase.PowerBuilder.PBEventTokenAttribute(Sybase.PowerBuilder.PBEventTokens.Declaration)]
        [Sybase.PowerBuilder.PBEventAttribute("clicked")]
        public override Sybase.PowerBuilder.PBLong clicked()
        {
          // All locals start at their PowerBuilder default values and are filled in below; lnv_doc
          // stays null until the send call returns.
          Sybase.PowerBuilder.PBString ls_login = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_password = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_xkms2 = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_wseasync = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_nihii = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_organisation = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_orgtype = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_orgsoustype = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_mandate = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_mandtype = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_mandsoustype = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_union = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBString ls_file = Sybase.PowerBuilder.PBString.DefaultValue;
          Sybase.PowerBuilder.PBBoolean lb_testflag = Sybase.PowerBuilder.PBBoolean.DefaultValue;
          LanviFen.Client.MELRALOR.Model.Documents.RetourDocument lnv_doc = default(LanviFen.Client.MELRALOR.Model.Documents.RetourDocument);
          Sybase.PowerBuilder.PBLong ii = Sybase.PowerBuilder.PBLong.DefaultValue;
          // The hourglass pointer is set before any reads. AcceptText on dw_1 then commits a value
          // still being edited in the DataWindow; without it, a field the user has just typed into
          // could be read with its previous value.
          Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.Hourglass));

          ((c__w_lanvifen)Parent.Parent.Parent).dw_1.AcceptText();
          // Parent.Parent.Parent climbs from the button to its tab page, then to the tab control
          // and then to the window. Each read takes a column by name from dw_1's Object with the
          // same fixed index arguments, so all eleven values come from one position in the
          // DataWindow, and the column names must match dw_1's definition.
          ls_login = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["login", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_password = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["pass", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_xkms2 = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["xkms2", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_wseasync = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["wseasync", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_nihii = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["nihii", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_organisation = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["organisation", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_mandate = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["mandate", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_orgtype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["orgtype", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_orgsoustype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["orgsoustype", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_mandtype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["mandtype", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          ls_mandsoustype = (Sybase.PowerBuilder.PBString)((Sybase.PowerBuilder.PBExtObject)(Sybase.PowerBuilder.PBDWObject)((c__w_lanvifen)Parent.Parent.Parent).dw_1.Object)["mandsoustype", new Sybase.PowerBuilder.PBUInt((System.UInt16)1), new Sybase.PowerBuilder.PBUnboundedLongArray(new Sybase.PowerBuilder.PBLong((Sybase.PowerBuilder.PBInt)1)), Sybase.PowerBuilder.PBBoolean.True];
          // The union code and the file name are the only inputs taken from this page itself;
          // sle_union2 holds "3" unless the user changes it.
          ls_union = ((c__tp_medico)Parent).sle_union2.Text;
          ls_file = ((c__tp_medico)Parent).sle_medico.Text;
          // The test flag is always true on this button. It is the last argument of the send call.
          lb_testflag = new Sybase.PowerBuilder.PBBoolean(true);
          // The pointer is set to the hourglass again, right before the log is reset and the send
          // call is made.
          Sybase.PowerBuilder.Win.PBSystemFunctions.SetPointer(new Sybase.PowerBuilder.PBPointerValue(Sybase.PowerBuilder.PBPointer.Hourglass));
          ((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = new Sybase.PowerBuilder.PBString("ENVOI DOC MEDICO ADMIN. ") + ls_file + new Sybase.PowerBuilder.PBString(" : ") + new Sybase.PowerBuilder.PBString("\r\n");
          // Arguments are passed in the order the send method expects, which differs from the
          // order in which the values were read: organisation, orgtype and orgsoustype come before
          // mandate, mandtype and mandsoustype, followed by union, file and the test flag. Each
          // PBString is cast to System.String for the .NET call.
          lnv_doc = (LanviFen.Client.MELRALOR.Model.Documents.RetourDocument)LanviFen.Client.MELRALOR.Model.Documents.ExecuterEnvoiDocumentASync((System.String)ls_login, (System.String)ls_password, (System.String)ls_xkms2, (System.String)ls_wseasync, (System.String)ls_nihii, (System.String)ls_organisation, (System.String)ls_orgtype, (System.String)ls_orgsoustype, (System.String)ls_mandate, (System.String)ls_mandtype, (System.String)ls_mandsoustype, (System.String)ls_union, (System.String)ls_file, (System.Boolean)(lb_testflag));
          // bEffectue selects which text field of the result is logged. On success sReponse
          // follows "RESPONSE : "; otherwise sErreur follows "ERREUR : ". Each line ends with a CR
          // LF break so later entries start on a new line.
          if (Sybase.PowerBuilder.DataTypeConversion.AsPBBoolean(lnv_doc.bEffectue))
          {
            ((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = (Sybase.PowerBuilder.PBString)((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text + new Sybase.PowerBuilder.PBString("RESPONSE : ") + (Sybase.PowerBuilder.PBString)Sybase.PowerBuilder.DataTypeConversion.AsPBString(lnv_doc.sReponse) + new Sybase.PowerBuilder.PBString("\r\n");
          }
          else
          {
            ((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text = (Sybase.PowerBuilder.PBString)((c__w_lanvifen)Parent.Parent.Parent).mle_msg.Text + new Sybase.PowerBuilder.PBString("ERREUR : ") + (Sybase.PowerBuilder.PBString)Sybase.PowerBuilder.DataTypeConversion.AsPBString(lnv_doc.sErreur) + new Sybase.PowerBuilder.PBString("\r\n");
          }

          // The return value is 0 whether or not the send succeeded; the outcome is reported only
          // through mle_msg.
          return new Sybase.PowerBuilder.PBLong(0);
        }

        // Sets the button's layout, font and caption, then subscribes the click handler before
        // OnInitialUpdate runs.
        private void _init()
        {
          X = new Sybase.PowerBuilder.PBInt(55);
          Y = new Sybase.PowerBuilder.PBInt(280);
          Width = new Sybase.PowerBuilder.PBInt(494);
          Height = new Sybase.PowerBuilder.PBInt(96);
          TabOrder = new Sybase.PowerBuilder.PBInt(20);
          TextSize = new Sybase.PowerBuilder.PBInt(-8);
          Weight = new Sybase.PowerBuilder.PBInt(400);
          FontCharSet = new Sybase.PowerBuilder.PBFontCharSetValue(Sybase.PowerBuilder.PBFontCharSet.Ansi);
          FontPitch = new Sybase.PowerBuilder.PBFontPitchValue(Sybase.PowerBuilder.PBFontPitch.Variable);
          FontFamily = new Sybase.PowerBuilder.PBFontFamilyValue(Sybase.PowerBuilder.PBFontFamily.Swiss);
          FaceName = new Sybase.PowerBuilder.PBString("MS Sans Serif");
          Text = new Sybase.PowerBuilder.PBString("Envoyer fichier");


          // Hooks ClickedEvent to clicked; without this subscription a click on the button would
          // not run the send handler.
          this.ClickedEvent += new Sybase.PowerBuilder.PBM_EventHandler(this.clicked);
          this.OnInitialUpdate();
        }
        public c__cb_12()
        {
          this._init();
        }
      }

      // Single-line edit for the union code, with TabOrder 30 so it follows the button in keyboard
      // order.
      [Sybase.PowerBuilder.PBFieldInfoCollectionAttribute(new Object[] {"X",274,typeof(Sybase.PowerBuilder.PBInt),"Y",156,typeof(Sybase.PowerBuilder.PBInt),"Width",91,typeof(Sybase.PowerBuilder.PBInt),"Height",80,typeof(Sybase.PowerBuilder.PBInt),"TabOrder",30,typeof(Sybase.PowerBuilder.PBInt),"TextSize",-8,typeof(Sybase.PowerBuilder.PBInt),"Weight",400,typeof(Sybase.PowerBuilder.PBInt),"FaceName","MS Sans Serif",typeof(Sybase.PowerBuilder.PBString),"TextColor",33554432,typeof(Sybase.PowerBuilder.PBLong),"Text","3",typeof(Sybase.PowerBuilder.PBString)})]
      public class c__sle_union2 : Sybase.PowerBuilder.Win.PBSingleLineEdit
      {
        private void _init()
        {
          X = new Sybase.PowerBuilder.PBInt(274);
          Y = new Sybase.PowerBuilder.PBInt(156);
          Width = new Sybase.PowerBuilder.PBInt(91);
          Height = new Sybase.PowerBuilder.PBInt(80);
          TabOrder = new Sybase.PowerBuilder.PBInt(30);
          TextSize = new Sybase.PowerBuilder.PBInt(-8);
          Weight = new Sybase.PowerBuilder.PBInt(400);
          FontCharSet = new Sybase.PowerBuilder.PBFontCharSetValue(Sybase.PowerBuilder.PBFontCharSet.Ansi);
          FontPitch = new Sybase.PowerBuilder.PBFontPitchValue(Sybase.PowerBuilder.PBFontPitch.Variable);
          FontFamily = new Sybase.PowerBuilder.PBFontFamilyValue(Sybase.PowerBuilder.PBFontFamily.Swiss);
          FaceName = new Sybase.PowerBuilder.PBString("MS Sans Serif");
          TextColor = new Sybase.PowerBuilder.PBLong(33554432);
          // The default text "3" is what clicked sends as the union argument when the user leaves
          // this box unchanged.
          Text = new Sybase.PowerBuilder.PBString("3");
          BorderStyle = new Sybase.PowerBuilder.PBBorderStyleValue(Sybase.PowerBuilder.PBBorderStyle.StyleLowered);

          this.OnInitialUpdate();
        }
        // The constructor runs _init, so the default text and layout are in place as soon as the
        // instance exists.
        public c__sle_union2()
        {
          this._init();
        }
      }
    }
  }
}
