/*
 * Returns the given PowerBuilder string, or an empty string when it is null.
 */
using Sybase.PowerBuilder;
public class c__ifnull 
	: PBFunction_Object
{

	public static PBString ifnull(PBString string_arg)
	{

		if (PBSystemFunctions.IsNull(string_arg))
		{
			string_arg = new PBString("");
		}

		return string_arg;
	}

}
