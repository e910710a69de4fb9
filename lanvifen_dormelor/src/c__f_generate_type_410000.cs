/*
 * Builds one fixed-layout text line from the values in dw_print and writes it to a file the caller
 * has already opened. f_generate_type_410000 first appends a header of literal codes and a
 * timestamp. It then appends a run of fields, each followed by a "000" separator. The case type
 * read from katz_kat_type selects the content: type "C" gets zero or blank fillers, while any
 * other type gets dates, criteria, DSM data, doctor numbers and an address. The timestamp is
 * returned through z204, and any failed check shows a message box and returns false.
 */
using System;
using System.ComponentModel;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using PBSystemFunctions = Sybase.PowerBuilder.PBSystemFunctions;

public  class c__f_generate_type_410000 : PBFunction_Object
{
 /// <summary>
 /// file_num must be a handle the caller opened for writing. z204 is overwritten before any check,
 /// so the caller gets the timestamp even when false comes back. The method returns true only after
 /// the whole line has been written.
 /// </summary>
 public static PBBoolean f_generate_type_410000 ( PBInt file_num, PBDataWindow dw_print, ref PBString z204 )
{
        // result accumulates the line strictly in order. Each field's position therefore depends
        // on the exact width of everything appended before it, so changing one width shifts every
        // later field.
        PBString result = PBString.DefaultValue;
        PBString ls_env = PBString.DefaultValue;
        PBString ls_res = PBString.DefaultValue;
        PBString ls_dsm3r = PBString.DefaultValue;
        PBString ls_med_inami_dsm = PBString.DefaultValue;
        PBString ls_code_pat = PBString.DefaultValue;
        PBString ls_code_cpt = PBString.DefaultValue;
        PBString ls_code_cp = PBString.DefaultValue;
        PBString ls_medecin_med_inami = PBString.DefaultValue;
        PBString ls_cle = PBString.DefaultValue;
        PBString ls_lieu = PBString.DefaultValue;
        PBString ls_adresse_autre = PBString.DefaultValue;
        PBString ls_adresse = PBString.DefaultValue;
        PBString ls_ref_mycn = PBString.DefaultValue;
        PBString ls_cpt = PBString.DefaultValue;
        PBString ls_pat_home = PBString.DefaultValue;
        PBString ls_loc_libt = PBString.DefaultValue;
        PBString ls_loc_lib = PBString.DefaultValue;
        PBDate ld_debut = PBDate.DefaultValue;
        PBDate ld_date_dsm = PBDate.DefaultValue;
        
        // generation prod ou pilote pour meilleure gestion cle 
        ls_env=new PBString("PROD");
        
        //horodatage pour l'enregistrement
        z204=PBSystemFunctions.String((PBAny)PBSystemFunctions.DateTime(PBSystemFunctions.Today(),PBSystemFunctions.Now()),new PBString("ddmmyyhhmmssff"));
        
        // code pathologie
        ls_code_pat=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_code_pat"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
        // type de cas 
        ls_cle=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_type"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
        
        // debut de la ligne entete
        
        result+=new PBString("410000");  // code message
        result+=new PBString("00");  // no de série
        result+=new PBString("02");  // revision
        result+=new PBString("00");  // request/response
        
        // pour gestion des pilotes
        if (ls_env==new PBString("PROD"))
		{
		        // ls_env is set to PROD just above, so this branch is the one taken. The PILOT
		        // branch adds its own type code only if that assignment changes.
		        result+=new PBString("12");  // type message
		}
        else if (ls_env==new PBString("PILOT"))
		{
		        result+=new PBString("92");  // type message
		}
        result+=new PBString("00");  // code retour
        result+=new PBString("00");  // nbre composant
        result+=new PBString("00");  // longueur
        
        // horodatage
        result+=z204;  
        // The 14-character timestamp appended just before this comes from the "ddmmyyhhmmssff"
        // format: two characters each for day, month, year, hour, minute, second and fractions of
        // a second.
        result+=new PBString("00");  // id standard
        result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(14));  
        result+=new PBString("00");  // id standard retourné
        result+=PBSystemFunctions.Space(new PBInt(15));   // info complémentaire dispo
        
		// ssin du patient ou cle de remplacement	
        ls_cpt=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_pmat"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
        // Only an 11-character value counts as the patient number. Any other length, for example 9
        // characters, writes 11 zeros here and carries the value instead in the 13-character field
        // further down.
        if (PBSystemFunctions.Len(ls_cpt)==new PBInt(11))
		{
            result+=ls_cpt;
		}
		else
		{
		    result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(11));  // P1  001  numero de reference
		}
		
        result+=new PBString("000");  // P2  012 qualifieur ssin
		
        // ors
        result+=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_code_org"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];  //  P3  013  or
        result+=new PBString("000");  // P4 025  qualif or
        
        // ssin standard : blancs, sinon cle de remplacement
        if (PBSystemFunctions.Len(ls_cpt)==new PBInt(11))
		{
		 // In the 11-character case the number already sits in the first field, so this field is
		 // all blanks.
		 result+=PBSystemFunctions.Space(new PBInt(13));  // p5 13 le p&m
		} else
		{
        // Appending 13 spaces and keeping the left 13 characters pads short values and cuts long
        // ones. A 9-character key becomes the key plus 4 spaces, and a 16-character one keeps only
        // its first 13.
        result+=PBSystemFunctions.Left(ls_cpt+PBSystemFunctions.Space(new PBInt(13)),new PBInt(13)); // p5 13 le p&m
		}	
        result+=new PBString("000");
		
        //genre
        result+=(PBString)((PBExtObject)dw_print.Object)[new PBString("patient_pat_sex"),new PBUInt(1),new PBUnboundedLongArray(new PBLong[]{new PBInt(1)}) ,PBBoolean.True]; // p7 1 le p & m
        result+=new PBString("000");
		
		// horodatage
        result+=new PBString(" ") + z204;  // p8
        result+=new PBString("000");
        
        // The column value is concatenated after a literal "0" through PBAny, so a value such as
        // "7" becomes "07".
        result+=(PBString)((PBAny)new PBString("0")+((PBExtObject)dw_print.Object)[new PBString("katz_kat_iagr"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);  // p9
        result+=new PBString("000");
        
        // nation
        if (ls_cle==new PBString("C"))
            {
            // For type C no residence is read, so ls_res keeps its initial default. It is only
            // tested on the non-C path below.
            result+=PBSystemFunctions.Space(new PBInt(1)); // p10 1  0....be	
            } else
            {
                    // ls_res is kept for the criteria branch, which compares it with "T" twice.
                    ls_res=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_res"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];  
                    result+=ls_res;  
            }
        result+=new PBString("000");
		
		// type affiliation
        if (ls_cle==new PBString("C"))
            {
                result+=new PBString("04");  // p11 2  qualif
            } else
            {
                result+=new PBString("01");  // p11 2  qualif		
            }
        result+=new PBString("000");
			
		//  no facture reference
        ls_ref_mycn=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_ref_mycn"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];  
        // In PowerBuilder, concatenating a null string yields null, so a null reference is
        // replaced by an empty string before padding.
        if (PBSystemFunctions.IsNull(ls_ref_mycn))	
		{
           ls_ref_mycn=new PBString("") ;
		}
        // Padded or cut to exactly 15 characters, the same way as the 13-character field above.
        result+=PBSystemFunctions.Left(ls_ref_mycn+PBSystemFunctions.Space(new PBInt(15)),new PBInt(15)); // p12	15 p & me
        result+=new PBString("000");
		
        result+=PBSystemFunctions.Space(new PBInt(1));  // p13 1  
        result+=new PBString("000");  
		
		// date debut cours (sauf cle manuelle)
        if (ls_cle==new PBString("C"))
            {
                // Eight zeros keep the width of the yyyymmdd date written for the other types.
                result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(8));  // p14   8 p & me
            }
        else
            {
                ld_debut=(PBDate)((PBExtObject)dw_print.Object)[new PBString("katz_kat_deb"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];  
                // The start date is formatted as yyyymmdd, which gives eight characters.
                result+=PBSystemFunctions.String((PBAny)ld_debut,new PBString("yyyymmdd"));  
            }
			
        result+=new PBString("000");
        
		// date fin de droit
        result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_fin"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True],new PBString("yyyymmdd"));  // P15    8 p & me
        result+=new PBString("000");
        
        // From this flag to the next branch every value is a constant; none of them is read from
        // dw_print.
        result+=new PBString("00");  // p16  2 flag tiers payant
		result+=new PBString("000");
		
        result+=new PBString("0");  // flag origine droit
        result+=new PBString("000");
		
        result+=new PBString("0");  // flag payeur responsable 
        result+=new PBString("000");
		
        result+=new PBString("0");  // flag statut beneficiaire
        result+=new PBString("000");
		
        result+=new PBString("0");  // exception communautaire
        result+=new PBString("000");
		
        result+=new PBString("0");
        result+=new PBString("000");
        
		// sejour specifique
        if (ls_cle==new PBString("C"))
            {
				// manuel	 
                    
                    result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(6));  //  p20 	6   p & me  date debut 
                    // In the type C branch every remaining field is a zero or blank filler of
                    // fixed width, each with its separator.
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Space(new PBInt(1)); //   p21	1   0...be	autres regime
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(1));  //   p22 1 p & me    0....be  establisment
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(12));  //   p23 12 p & me    numero group
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(12));  //   p24 12 p & me    iii....iii numeroi individu
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Space(new PBInt(25));  // p26	25
                    result+=new PBString("000");
                    
                    result+=PBSystemFunctions.Space(new PBInt(25));   // p26bis	25
                    result+=new PBString("000");
                    
                    result+=new PBString("0000");  //  p27  4  p & me  numero guichet
                    result+=new PBString("000");
            } 
        else
            {
                // criteres sc1 a sc6
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc1"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc2"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc3"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc4"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc5"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    result+=PBSystemFunctions.String(((PBExtObject)dw_print.Object)[new PBString("katz_kat_sc6"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]);
                    // The six criteria are appended back to back with no separators between them
                    // and one separator after the group. Their widths depend on how String renders
                    // each value.
                    result+=new PBString("000");
                    
                    // ls_res was read in the residence step, which runs on this same non-C path.
                    // The & operator evaluates both sides, so katz_kat_inc is read even when
                    // ls_res is not "T". Y is written only when residence is T and katz_kat_inc is
                    // O.
                    if ((ls_res==new PBString("T")) & ((PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_inc"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]==new PBString("O")))
                    {
                        result+=new PBString("Y");
                    }
                        else
                        {
                        result+=new PBString("N");
                        }
                    result+=new PBString("000");
                    
                    // type de dsm
                    if (ls_res==new PBString("T"))
                    {
                    // The DSM checks run only when residence is T and katz_kat_dem is O. In every
                    // other case a single "0" is written for this field.
                    if ((PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_dem"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]==new PBString("O"))
                    {
                        // A null max_date_dsm stops generation: a message is shown and false is
                        // returned before anything reaches the file.
                        ld_date_dsm=(PBDate)((PBExtObject)dw_print.Object)[new PBString("max_date_dsm"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                        if (PBSystemFunctions.IsNull(ld_date_dsm))
                        {
                            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("LanviFen"),new PBString("MYCN_NO_DSM3R"),new PBIconValue(Sybase.PowerBuilder.PBIcon.Exclamation)); 
                            return new PBBoolean(false); 
                        }
                        ls_dsm3r=(PBString)((PBExtObject)dw_print.Object)[new PBString("grav_dsm"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                        ls_med_inami_dsm=(PBString)((PBExtObject)dw_print.Object)[new PBString("med_inami_dsm"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                        // Both the severity and the DSM doctor number must be present. The |
                        // operator evaluates both IsNull calls before the test.
                        if (PBSystemFunctions.IsNull(ls_dsm3r) | PBSystemFunctions.IsNull(ls_med_inami_dsm))
                        {
                            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("LanviFen"),new PBString("MYCN_DSM3R_INV"),new PBIconValue(Sybase.PowerBuilder.PBIcon.Exclamation)); 
                            return new PBBoolean(false); 
                        }
                        // Severity letters map to digits: L to 1, M to 2, G to 3.
                        if (ls_dsm3r==new PBString("L"))
                        {
                                result+=new PBString("1");  // p29  1
                        }
                        else if (ls_dsm3r==new PBString("M"))
                        {
                                result+=new PBString("2");  // p29  1
                        }
                        else if (ls_dsm3r==new PBString("G"))
                        {
                                result+=new PBString("3");  // p29  1
                        }
                        else
                        {
                            // Any other severity is refused like a missing one.
                            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("LanviFen"),new PBString("MYCN_DSM3R_INV"),new PBIconValue(Sybase.PowerBuilder.PBIcon.Exclamation)); 
                            return new PBBoolean(false); 
                        }
                     }
                        else
                        {
                        result+=new PBString("0");  // p29  1
                        }
                    }
                        else
                        {
                        result+=new PBString("0");  // p29  1
                        }
                    result+=new PBString("000");
                    // ls_med_inami_dsm is only loaded on the T and O path above; on other paths it
                    // keeps its initial default. A non-empty number gets a leading "0", so an
                    // 11-character number fills the 12-character field.
                    if (PBSystemFunctions.Len(ls_med_inami_dsm)>new PBInt(0))
                    {
                        result+=new PBString("0")+ls_med_inami_dsm;
                    }
                        else
                        {
                            result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(12));  // p30  12
                        }
                    result+=new PBString("000");
                    
                    ls_medecin_med_inami=(PBString)((PBExtObject)dw_print.Object)[new PBString("medecin_med_inami"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                    // The same rule applies to the doctor from medecin_med_inami: a "0" prefix
                    // when the value is non-empty, otherwise 12 zeros.
                    if (PBSystemFunctions.Len(ls_medecin_med_inami)>new PBInt(0))
                    {
                        result+=new PBString("0")+ls_medecin_med_inami;
                    }
                        else
                        {
                            result+=PBSystemFunctions.Fill(new PBString("0"),new PBInt(12));  // p31  12
                        }
                    result+=new PBString("000");
                    
                    // adresse patient
                    ls_pat_home=(PBString)((PBExtObject)dw_print.Object)[new PBString("patient_pat_home"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                    ls_adresse_autre=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_adrt"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    ls_adresse=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_padr"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    ls_code_cpt=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_code_cpt"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    ls_code_cp=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_code_cp"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    ls_loc_libt=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_loc_libt"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    ls_loc_lib=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_loc_lib"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True];
                    // Domicile is chosen only when patient_pat_home is N and the address, postal
                    // code and locality pairs read above are all equal. If any one pair differs,
                    // for example the postal codes, Autre is written. ls_adresse must still hold
                    // katz_kat_padr here, because it is overwritten just below.
                    if ((ls_pat_home==new PBString("N")) & (((ls_adresse_autre==ls_adresse) & (ls_code_cpt==ls_code_cp) & (ls_loc_libt==ls_loc_lib))))
                    {
                        ls_lieu=new PBString("Domicile");
                    }
                        else
                        {
                            ls_lieu=new PBString("Autre");
                        }
                    // The place label is padded with spaces to 25 characters.
                    result+=PBSystemFunctions.Left(ls_lieu+PBSystemFunctions.Space(new PBInt(25)),new PBInt(25));  //  p32  25
                    result+=new PBString("000");
                    
                    // ls_adresse is reused for katz_kat_adrt, replacing the katz_kat_padr value
                    // that the comparison above needed.
                    ls_adresse=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_kat_adrt"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                    // A null address becomes an empty string before it is passed to f_clean_string
                    // and padded.
                    if (PBSystemFunctions.IsNull(ls_adresse))
                    {
                        ls_adresse=new PBString("");
                        
                    }
                    // nettoyage de l'adresse
                    ls_adresse=c__f_clean_string.f_clean_string(ls_adresse);
                    // The cleaned address is padded or cut to 25 characters.
                    result+=PBSystemFunctions.Left(ls_adresse+PBSystemFunctions.Space(new PBInt(25)),new PBInt(25));  // p33    25
                    result+=new PBString("000");
                    
                    ls_code_cpt=(PBString)((PBExtObject)dw_print.Object)[new PBString("katz_code_cpt"),new PBUInt(1),
			new PBUnboundedLongArray(new PBLong[]{
		new PBInt(1)}),PBBoolean.True]; 
                    // This copy of katz_code_cpt is read again and null-checked, unlike the copy
                    // used in the place comparison above.
                    if (PBSystemFunctions.IsNull(ls_code_cpt))
                    {
                        ls_code_cpt=new PBString("");
                        
                    }
                    if (PBSystemFunctions.Len(ls_code_cpt)>new PBInt(0))
                    {
                        // Left keeps at most the first 4 characters. A null was turned into an
                        // empty string just above and therefore falls to the zero branch.
                        result+=PBSystemFunctions.Left(ls_code_cpt,new PBInt(4));  // p34    4
                    }
                        else
                        {
                            result+=new PBString("0000");  // p34    4
                        }
                    result+=new PBString("000");
                }
        
		// remplissage du reste de la ligne a blanc
        result+=PBSystemFunctions.Space(new PBInt(573));
        // ecriture dans le fichier
        if (Sybase.PowerBuilder.Win.PBSystemFunctions.FileWrite(file_num,result)<new PBInt(0))
        {
            // A negative FileWrite result means the write failed. This is the only place that
            // touches the file, so every earlier return leaves it untouched.
            Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("Erreur"),new PBString("Erreur d'écriture dans le fichier."),new PBIconValue(Sybase.PowerBuilder.PBIcon.Exclamation)); 
            return new PBBoolean(false);
        } 
// true means the whole line, including the trailing 573 blanks, went out in a single FileWrite
// call.
return new PBBoolean(true);
}

/// <summary>
/// The constructor holds no state; all the work is done by the static method.
/// </summary>
public c__f_generate_type_410000()
{
}
}
