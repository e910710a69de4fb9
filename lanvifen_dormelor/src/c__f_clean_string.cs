/*
 * Turns a string into an accent-free uppercase form by mapping accented French letters to plain
 * ones and a few punctuation marks to spaces. Two parallel 28-entry arrays pair each searched
 * character with its substitute by index. A loop passes each pair found in the input to
 * f_global_replace, and the result is uppercased at the end.
 */
using Sybase.PowerBuilder;

[PBGroup("f_clean_string",PBGroupType.tg_function,"c:\\pbf.32\\melvitia\\pb11\\lanvifen\\a_lanvifen.pbl",null)]
public class c__f_clean_string : PBFunction_Object
{
	[PBFunction("f_clean_string",new string[]{"string"},default(PBModifier),PBFunctionType.pbft_public)]
	public static PBString f_clean_string(PBString string_arg)
	{
		PBUnboundedStringArray pbls_no_accent = new PBUnboundedStringArray();
		PBUnboundedStringArray pbls_accent = new PBUnboundedStringArray();
		PBInt cnt = PBInt.DefaultValue;
		PBInt max = PBInt.DefaultValue;
		// Entry N here pairs with entry N in pbls_no_accent, so both arrays must keep the same
		// length and order; for example, entry 5, 'ç', maps to 'c'.
		pbls_accent.AssignFrom(new PBBoundedStringArray(new PBArray.ArrayBounds(new int[]{1,28}),new PBString[28]{new PBString("é"),new PBString("è"),new PBString("ê"),new PBString("ë"),new PBString("ç"),new PBString("à"),new PBString("î"),new PBString("ï"),new PBString("û"),new PBString("ü"),new PBString("ô"),new PBString("ö"),new PBString("È"),new PBString("É"),new PBString("Ê"),new PBString("Ë"),new PBString("Ç"),new PBString("À"),new PBString("Î"),new PBString("Ï"),new PBString("Û"),new PBString("Ü"),new PBString("Ô"),new PBString("Ö"),new PBString("-"),new PBString("_"),new PBString("°"),new PBString("/")}));
		// The last four substitutes are spaces, so '-', '_', '°' and '/' become spaces rather than
		// being dropped.
		pbls_no_accent.AssignFrom(new PBBoundedStringArray(new PBArray.ArrayBounds(new int[]{1,28}),new PBString[28]{new PBString("e"),new PBString("e"),new PBString("e"),new PBString("e"),new PBString("c"),new PBString("a"),new PBString("i"),new PBString("i"),new PBString("u"),new PBString("u"),new PBString("o"),new PBString("o"),new PBString("E"),new PBString("E"),new PBString("E"),new PBString("E"),new PBString("C"),new PBString("A"),new PBString("I"),new PBString("I"),new PBString("U"),new PBString("U"),new PBString("O"),new PBString("O"),new PBString(" "),new PBString(" "),new PBString(" "),new PBString(" ")}));
		// The loop bound comes only from the accent array, which gives 28 here.
		max = (PBInt)PBSystemFunctions.UpperBound((PBAny)pbls_accent);
		cnt = new PBInt(1);
		while (cnt<=max)
		{
			// PosA returns 0 when the character is absent, so f_global_replace is called only for
			// characters present in the input.
			if (PBSystemFunctions.PosA(string_arg,(PBString)pbls_accent[cnt])>0)
			{
				string_arg = c__f_global_replace.f_global_replace(string_arg,(PBString)pbls_accent[cnt],(PBString)pbls_no_accent[cnt]);
			}
			cnt += new PBInt(1);
		}
		// Uppercasing comes after the mapping, so the table needs both cases; for example, "é-t"
		// becomes "e t" and then "E T".
		string_arg = PBSystemFunctions.Upper(string_arg);
		return string_arg;
	}

}
