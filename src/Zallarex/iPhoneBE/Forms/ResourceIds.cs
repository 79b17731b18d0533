namespace Zallarex.iPhoneBE.Forms
{
	/// <summary>
	/// Indexes into the file tree's image list.
	/// </summary>
	internal static class ResourceIds
	{
		/// <summary>
		/// The folder icon: the first image the tree's list is given, either the shell's folder
		/// icon or, where the shell has none, the embedded Folder.ico.
		/// </summary>
		public const int Folder = 0;
	}
}
