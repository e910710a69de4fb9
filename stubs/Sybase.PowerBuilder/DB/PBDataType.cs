// Stand-in for the PowerBuilder .NET runtime: the data types that the converted code passes for the
// host variables of a SELECT ... INTO (numbered as the code casts them: 8 long, 10 string, 19 longlong).
namespace Sybase.PowerBuilder
{
	// The data types that the converted code passes for the host variables of a SELECT ... INTO.
	public enum PBDataType
	{
		Int = 1, IntType = 1, INT = 1,
		UInt = 2, UIntType = 2,
		Boolean = 5, BooleanType = 5,
		Date = 6, DateType = 6,
		DateTime = 7, DateTimeType = 7,
		Long = 8, LongType = 8, LONG = 8,
		ULong = 9, ULongType = 9,
		String = 10, StringType = 10, STRING = 10,
		Time = 11, TimeType = 11,
		Blob = 12, BlobType = 12,
		Any = 13,
		LongLong = 19, LongLongType = 19, LONGLONG = 19,
	}
}
