using System.IO;
using System.Threading.Tasks;
using Sybase.PowerBuilder;
using Xunit;

// The string and file functions of the program (001, 002, 004, 008) on the PowerBuilder stand-in.
public class FunctionsTests
{
	[Fact]
	public void CleanStringPlainsAccentsAndSeparatorsAndUpperCases()
	{
		Assert.Equal("HELENE MARIE", (string)c__f_clean_string.f_clean_string(new PBString("Hélène-Marie")));
	}

	[Fact]
	public void GlobalReplaceDoesNotRescanTheInsertedText()
	{
		// Rescanning the inserted "aa" would never end, so the call runs under a time limit.
		var call = Task.Run(() => (string)c__f_global_replace.f_global_replace(new PBString("ab ac"), new PBString("a"), new PBString("aa")));
		Assert.True(call.Wait(10000), "f_global_replace did not end");
		Assert.Equal("aab aac", call.Result);
	}

	[Fact]
	public void IfNullGivesEmptyForNull()
	{
		PBString result = c__ifnull.ifnull(PBString.NullValue);
		Assert.False(result.IsNull);
		Assert.Equal("", (string)result);
	}

	[Fact]
	public void SetFileFromBlobWritesTheBlobsBytes()
	{
		// 65000 bytes: written in chunks of 30000, 30000 and 5000.
		byte[] data = new byte[65000];
		for (int i = 0; i < data.Length; i++) data[i] = (byte)(i * 7);
		string path = Path.Combine(Path.GetTempPath(), "lanvifen_blob_test.bin");
		File.WriteAllBytes(path, new byte[70000]);
		PBBlob blob = new PBBlob(data);
		try
		{
			Assert.Equal(0, (int)c__f_set_file_from_blob.f_set_file_from_blob(new PBString(path), ref blob));
			Assert.Equal(data, File.ReadAllBytes(path));
		}
		finally { File.Delete(path); }
	}
}
