/*
 * Replaces each occurrence of one substring with another, scanning left to right and resuming
 * after every inserted replacement so that inserted text is never searched again.
 */
using Sybase.PowerBuilder;

public class c__f_global_replace : Sybase.PowerBuilder.PBFunction_Object
{
	public static PBString f_global_replace(PBString source, PBString look_for, PBString replace_with)
	{
		PBLong pos_start = 1;
		PBLong l_length = PBLong.DefaultValue;
		l_length = PBSystemFunctions.LenA(look_for);
		pos_start = PBSystemFunctions.PosA(source, look_for, pos_start);
		while (pos_start > 0)
		{
			source = PBSystemFunctions.ReplaceA(source, pos_start, l_length, replace_with);
			// Resuming past the inserted text stops an endless loop when replace_with contains
			// look_for; replacing "a" with "aa" in "a" resumes at 3 and finds nothing.
			pos_start = PBSystemFunctions.PosA(source, look_for, pos_start + PBSystemFunctions.LenA(replace_with));
		}
		return source;
	}

	#region Constructor

	public c__f_global_replace() {	}

	#endregion
}
