/*
 * A "Liste statuts" command button on the document tab page. On click it commits pending edits in
 * the window's dw_1, reads eleven credential and organisation columns from its first row, and
 * passes them to Historique.ListeDocumentsEtStatutsAsync. It writes a header into the window's
 * mle_msg, then appends either the call's response or its error text.
 */
using System;
using System.ComponentModel;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.Win.PBSystemFunctions;
using LanviFen.Client.MELRALOR;
using LanviFen.Client.MELRALOR.Model;
	public partial class c__w_lanvifen : PBWindow
	{
		public partial class c__tab_m : PBTab
		{
			public partial class c__tp_doc : PBUserObject
			{
				/// <summary>
				/// These design-time values match the ones _init assigns at run time, so a layout
				/// change should be made in both places.
				/// </summary>
				[PBFieldInfoCollection(new object[]{"X",562,typeof(PBInt),"Y",220,typeof(PBInt),"Width",471,typeof(PBInt),"Height",96,typeof(PBInt),"TabOrder",10,typeof(PBInt),"TextSize",-8,typeof(PBInt),"Weight",400,typeof(PBInt),"FaceName","MS Sans Serif",typeof(PBString),"Text","Liste statuts",typeof(PBString)})] 
				public class c__cb_8 : PBCommandButton
				{
					// Runs through the ClickedEvent handler registered in _init and always returns
					// 0.
					[PBEvent("clicked"),PBEventTokenAttribute(PBEventTokens.Clicked)] 
					public override PBLong clicked ()
					{
						// Every value starts as PBString's default, so a column that yields
						// nothing still gives a typed string to cast.
						PBString sLogin=PBString.DefaultValue, sPass=PBString.DefaultValue, sXkms2=PBString.DefaultValue, sWseasync=PBString.DefaultValue, sNihii=PBString.DefaultValue, sOrganisation=PBString.DefaultValue, sMandate=PBString.DefaultValue, sOrgType=PBString.DefaultValue, sOrgSousType=PBString.DefaultValue, sMandType=PBString.DefaultValue, sMandSousType=PBString.DefaultValue;
						Historique.RetourHistorique l_retour=default(Historique.RetourHistorique);
						PBLong l_cnt=PBLong.DefaultValue;
						
						PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
						
						((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.AcceptText();
						// Each read asks dw_1 for the named column with a row array holding only
						// 1, so only the first row's values are sent.
						sLogin = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["login",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sPass = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["pass",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sXkms2 = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["xkms2",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sWseasync = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["wseasync",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sNihii = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["nihii",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sOrganisation = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["organisation",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sMandate = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["mandate",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sOrgType = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["orgtype",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sOrgSousType = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["orgsoustype",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sMandType = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["mandtype",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						sMandSousType = (PBString)((c__w_lanvifen)this.Parent.Parent.Parent).dw_1.Object["mandsoustype",1,new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}),PBBoolean.True];
						
						PBSystemFunctions.SetPointer(new PBPointerValue(PBPointer.HourGlass));
						
						((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text = new PBString("LISTE STATUTS DOCUMENTS : ")+new PBString("\r\n");
						// Arguments go by position. Organisation type and subtype come before
						// mandate here, not in the order they were read. The result comes back on
						// this line, with no await, before the branch below uses it.
						l_retour = Historique.ListeDocumentsEtStatutsAsync((string)sLogin,(string)sPass,(string)sXkms2,(string)sWseasync,(string)sNihii,(string)sOrganisation,(string)sOrgType,(string)sOrgSousType,(string)sMandate,(string)sMandType,(string)sMandSousType);
						// bEffectue selects which field is shown: sReponse on success, sErreur
						// otherwise.
						if( l_retour.bEffectue) {
							((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += new PBString("RESPONSE : ")+(PBString)l_retour.sReponse+new PBString("\r\n");
						}
						else {
							((c__w_lanvifen)this.Parent.Parent.Parent).mle_msg.Text += new PBString("ERREUR : ")+(PBString)l_retour.sErreur+new PBString("\r\n");
						}
						
						return new PBLong(0);
					}

					void _init ()
					{
						this.X = new PBInt(562);
						this.Y = new PBInt(220);
						this.Width = new PBInt(471);
						this.Height = new PBInt(96);
						this.TabOrder = new PBInt(10);
						// In PowerBuilder a negative TextSize is a size in points, so -8 gives
						// 8-point text.
						this.TextSize = new PBInt(-8);
						this.Weight = new PBInt(400);
						this.FontCharSet = new PBFontCharSetValue(PBFontCharSet.Ansi);
						this.FontPitch = new PBFontPitchValue(PBFontPitch.Variable);
						this.FontFamily = new PBFontFamilyValue(PBFontFamily.Swiss);
						this.FaceName = "MS Sans Serif";
						this.Text = "Liste statuts";
						// Without this registration, clicking the button would not run clicked.
						ClickedEvent += new PBM_EventHandler(clicked);
						this.OnInitialUpdate();
					}

					public c__cb_8 ()
					{
						_init();
					}
				}

			}

		}

	}
