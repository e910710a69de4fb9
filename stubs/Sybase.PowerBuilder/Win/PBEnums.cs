// Stand-in for the PowerBuilder .NET runtime: the enumerations of the visual objects and of the
// window-side system functions, each with the Value wrapper that the converted code passes.
namespace Sybase.PowerBuilder
{
	// the mouse pointer (SetPointer)
	public enum PBPointer { Arrow = 0, Cross = 1, Beam = 2, HourGlass = 8, Hourglass = 8 }
	public struct PBPointerValue
	{
		public readonly PBPointer Value;
		public PBPointerValue(PBPointer value) { Value = value; }
	}

	// the MessageBox icon
	public enum PBIcon { Information, StopSign, Exclamation, Question, None }
	public struct PBIconValue
	{
		public readonly PBIcon Value;
		public PBIconValue(PBIcon value) { Value = value; }
	}

	// a control's border
	public enum PBBorderStyle { StyleBox, StyleShadowBox, StyleLowered, Styleraised, PBStyleLowered = StyleLowered }
	public struct PBBorderStyleValue
	{
		public readonly PBBorderStyle Value;
		public PBBorderStyleValue(PBBorderStyle value) { Value = value; }
		public static implicit operator PBBorderStyleValue(PBBorderStyle value) { return new PBBorderStyleValue(value); }
	}

	// a control's font character set
	public enum PBFontCharSet { ANSI = 0, Ansi = 0, PBAnsiCharSet = 0, OEM = 255 }
	public struct PBFontCharSetValue
	{
		public readonly PBFontCharSet Value;
		public PBFontCharSetValue(PBFontCharSet value) { Value = value; }
		public static implicit operator PBFontCharSetValue(PBFontCharSet value) { return new PBFontCharSetValue(value); }
	}

	// a control's font pitch
	public enum PBFontPitch { Default, Variable, FixedPitch, PBVariablePitch = Variable }
	public struct PBFontPitchValue
	{
		public readonly PBFontPitch Value;
		public PBFontPitchValue(PBFontPitch value) { Value = value; }
		public static implicit operator PBFontPitchValue(PBFontPitch value) { return new PBFontPitchValue(value); }
	}

	// a control's font family
	public enum PBFontFamily { AnyFont, Roman, Swiss, Modern, Script, Decorative, PBSwissFamily = Swiss }
	public struct PBFontFamilyValue
	{
		public readonly PBFontFamily Value;
		public PBFontFamilyValue(PBFontFamily value) { Value = value; }
		public static implicit operator PBFontFamilyValue(PBFontFamily value) { return new PBFontFamilyValue(value); }
	}

	// FileOpen's mode
	public enum PBFileMode { LineMode, StreamMode, TextMode }
	public struct PBFileModeValue
	{
		public readonly PBFileMode Value;
		public PBFileModeValue(PBFileMode value) { Value = value; }
	}

	// FileOpen's access
	public enum PBFileAccess { Read, Write }
	public struct PBFileAccessValue
	{
		public readonly PBFileAccess Value;
		public PBFileAccessValue(PBFileAccess value) { Value = value; }
	}

	// FileOpen's lock
	public enum PBFileLock { LockReadWrite, LockRead, LockWrite, Shared }
	public struct PBFileLockValue
	{
		public readonly PBFileLock Value;
		public PBFileLockValue(PBFileLock value) { Value = value; }
	}

	// FileOpen's write mode
	public enum PBWriteMode { Append, Replace }
	public struct PBWriteModeValue
	{
		public readonly PBWriteMode Value;
		public PBWriteModeValue(PBWriteMode value) { Value = value; }
	}

	public static class PBPointers
	{
		public static readonly PBPointerValue Arrow = new PBPointerValue(PBPointer.Arrow);
		public static readonly PBPointerValue HourGlass = new PBPointerValue(PBPointer.HourGlass);
	}
}
