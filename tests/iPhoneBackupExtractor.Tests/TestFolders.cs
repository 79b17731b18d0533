using System;
using System.IO;

namespace iPhoneBackupExtractor.Tests
{
	/// <summary>A new folder under the temp path, deleted with everything in it on Dispose.</summary>
	public sealed class TestFolder : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ipbe-test-" + Guid.NewGuid().ToString("N"));

		public TestFolder() { Directory.CreateDirectory(Path); }

		public string Sub(string name) { return System.IO.Path.Combine(Path, name); }

		public void Dispose()
		{
			try { Directory.Delete(Path, true); } catch (IOException) { }
		}
	}
}
