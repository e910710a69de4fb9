/*
 * Writes a blob to a file in stream mode, replacing its contents, in chunks of at most 30000
 * bytes. Returns 0 on success, -1 if the file cannot be opened, or -2 if a write fails.
 */
using Sybase.PowerBuilder;

public class c__f_set_file_from_blob : PBFunction_Object {
	public static PBInt f_set_file_from_blob (PBString filename_arg, ref PBBlob blob_arg)	{
		PBInt	file_index = PBInt.DefaultValue;
		PBLong	length = PBLong.DefaultValue;
		PBLong	pos = PBLong.DefaultValue;
		PBBlob	chunk = PBBlob.DefaultValue;
		file_index = Sybase.PowerBuilder.Win.PBSystemFunctions.FileOpen(filename_arg, new PBFileModeValue(PBFileMode.StreamMode), new PBFileAccessValue(PBFileAccess.Write), new PBFileLockValue(PBFileLock.Shared), new PBWriteModeValue(PBWriteMode.Replace));
		if (file_index < new PBInt(0)) {
			return new PBInt(-1);
		}
		// BlobMid positions start at 1.
		pos = new PBInt(1);
		chunk.AssignFrom(PBSystemFunctions.BlobMid(blob_arg, (PBULong)pos, (PBULong)new PBInt(30000)));
		length = PBSystemFunctions.LenA(chunk);
		// The loop stops once BlobMid returns an empty chunk past the end, so an empty blob writes
		// nothing.
		while ((length > new PBInt(0))) {
			if (Sybase.PowerBuilder.Win.PBSystemFunctions.FileWrite(file_index, chunk) < new PBInt(0)) {
				Sybase.PowerBuilder.Win.PBSystemFunctions.FileClose(file_index);
				return new PBInt(-2);
			}
			// For a 70000-byte blob, chunks of 30000, 30000 and 10000 bytes start at 1, 30001 and
			// 60001, and the read at 70001 is empty.
			pos += length;
			chunk.AssignFrom(PBSystemFunctions.BlobMid(blob_arg, (PBULong)pos, (PBULong)new PBInt(30000)));
			length = PBSystemFunctions.LenA(chunk);
		}
		Sybase.PowerBuilder.Win.PBSystemFunctions.FileClose(file_index);
		return new PBInt(0);
	}
	public c__f_set_file_from_blob () {}
}
