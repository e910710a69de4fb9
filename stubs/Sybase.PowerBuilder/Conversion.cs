// Stand-in for the PowerBuilder .NET runtime: the helpers the converted code calls to turn .NET
// values into PowerBuilder values.
namespace Sybase.PowerBuilder
{
	public static class DataTypeConversion
	{
		public static PBBoolean AsPBBoolean(bool value) { return new PBBoolean(value); }
		public static PBString AsPBString(string value) { return new PBString(value); }
	}
}
