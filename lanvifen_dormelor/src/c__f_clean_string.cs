using Sybase.PowerBuilder;

/// <summary>
/// Replaces French accented letters, hyphen, underscore, degree sign and slash with plain letters
/// or spaces, then upper-cases the result, so "Hélène-Marie" becomes "HELENE MARIE".
/// </summary>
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
		((PBArray)(PBUnboundedStringArray)((PBArray)pbls_accent)).AssignFrom((PBArray)(new PBBoundedStringArray(new PBArray.ArrayBounds(new int[]{1,28}),new PBString[28]{new PBString((string)"é"),new PBString((string)"è"),new PBString((string)"ê"),new PBString((string)"ë"),new PBString((string)"ç"),new PBString((string)"à"),new PBString((string)"î"),new PBString((string)"ï"),new PBString((string)"û"),new PBString((string)"ü"),new PBString((string)"ô"),new PBString((string)"ö"),new PBString((string)"È"),new PBString((string)"É"),new PBString((string)"Ê"),new PBString((string)"Ë"),new PBString((string)"Ç"),new PBString((string)"À"),new PBString((string)"Î"),new PBString((string)"Ï"),new PBString((string)"Û"),new PBString((string)"Ü"),new PBString((string)"Ô"),new PBString((string)"Ö"),new PBString((string)"-"),new PBString((string)"_"),new PBString((string)"°"),new PBString((string)"/")})));
		((PBArray)(PBUnboundedStringArray)((PBArray)pbls_no_accent)).AssignFrom((PBArray)(new PBBoundedStringArray(new PBArray.ArrayBounds(new int[]{1,28}),new PBString[28]{new PBString((string)"e"),new PBString((string)"e"),new PBString((string)"e"),new PBString((string)"e"),new PBString((string)"c"),new PBString((string)"a"),new PBString((string)"i"),new PBString((string)"i"),new PBString((string)"u"),new PBString((string)"u"),new PBString((string)"o"),new PBString((string)"o"),new PBString((string)"E"),new PBString((string)"E"),new PBString((string)"E"),new PBString((string)"E"),new PBString((string)"C"),new PBString((string)"A"),new PBString((string)"I"),new PBString((string)"I"),new PBString((string)"U"),new PBString((string)"U"),new PBString((string)"O"),new PBString((string)"O"),new PBString((string)" "),new PBString((string)" "),new PBString((string)" "),new PBString((string)" ")})));
		// The loop bound comes from the accent array alone; a shorter no-accent array would index
		// past its end.
		max = (PBInt)(PBSystemFunctions.UpperBound((PBAny)(PBUnboundedStringArray)pbls_accent));
		cnt = (PBInt)(new PBInt((int)(1)));
		while ((bool)(cnt<=max))
		{
			// The position check only skips the replace call when the character is absent; the two
			// arrays are matched by index, so entry N of one always maps to entry N of the other,
			// and both must keep 28 entries.
			if ((bool)(PBSystemFunctions.PosA(string_arg,(PBString)(PBString)((PBArray)pbls_accent)[(PBLong)(cnt)])>(PBLong)(new PBInt((int)(0)))))
			{
				string_arg = (PBString)(c__f_global_replace.f_global_replace(string_arg,(PBString)(PBString)((PBArray)pbls_accent)[(PBLong)(cnt)],(PBString)(PBString)((PBArray)pbls_no_accent)[(PBLong)(cnt)]));
			}
			cnt += (PBInt)(new PBInt((short)(1)));
		}
		// Upper-casing runs last so lower-case accents are already plain; the separate upper-case
		// entries cover letters that were capital in the input.
		string_arg = (PBString)(PBSystemFunctions.Upper(string_arg));
		return string_arg;
	}

}
