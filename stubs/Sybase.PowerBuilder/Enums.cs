// Stand-in for the PowerBuilder .NET runtime: the encoding that Blob takes, with its Value wrapper
// as the converted code passes it.
namespace Sybase.PowerBuilder
{
	public enum PBEncoding { ANSI, UTF8, UTF16LE, UTF16BE }
	public struct PBEncodingValue
	{
		public readonly PBEncoding Value;
		public PBEncodingValue(PBEncoding value) { Value = value; }
		public static implicit operator PBEncoding(PBEncodingValue value) { return value.Value; }
	}

}
