using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Zallarex.iPhoneBE
{
	public static class ExplorerIconHelper
	{
		[DllImport("shell32.dll")]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
		/// <summary>
		/// Every icon handle from SHGetFileInfo must be freed with DestroyIcon.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern int DestroyIcon(IntPtr hIcon);

		public enum SHGFI : int
		{
			SHGFI_ICON = 0x000000100,     // get icon
			SHGFI_DISPLAYNAME = 0x000000200,     // get display name
			SHGFI_TYPENAME = 0x000000400,     // get type name
			SHGFI_ATTRIBUTES = 0x000000800,     // get attributes
			SHGFI_ICONLOCATION = 0x000001000,     // get icon location
			SHGFI_EXETYPE = 0x000002000,     // return exe type
			SHGFI_SYSICONINDEX = 0x000004000,     // get system icon index
			SHGFI_LINKOVERLAY = 0x000008000,     // put a link overlay on icon
			SHGFI_SELECTED = 0x000010000,     // show icon in selected state
			SHGFI_ATTR_SPECIFIED = 0x000020000,     // get only specified attributes
			SHGFI_LARGEICON = 0x000000000,     // get large icon
			SHGFI_SMALLICON = 0x000000001,     // get small icon
			SHGFI_OPENICON = 0x000000002,     // get open icon
			SHGFI_SHELLICONSIZE = 0x000000004,     // get shell size icon
			SHGFI_PIDL = 0x000000008,     // pszPath is a pidl
			SHGFI_USEFILEATTRIBUTES = 0x000000010,     // use passed dwFileAttribute
			SHGFI_ADDOVERLAYS = 0x000000020,     // apply the appropriate overlays
			SHGFI_OVERLAYINDEX = 0x000000040      // Get the index of the overlay
		}

		public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

		/// <summary>
		/// Layout must match the native structure; the string sizes fix the marshalled size passed
		/// as cbSizeFileInfo.
		/// </summary>
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public IntPtr iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		};



		public static Icon GetSystemIcon(string sFilename)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			try
			{
				// With USEFILEATTRIBUTES the file need not exist; the icon is looked up by name
				// and extension only.
				SHGetFileInfo(sFilename, 0,
					ref shfi, (uint)Marshal.SizeOf(shfi),
					(uint)(SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON | SHGFI.SHGFI_USEFILEATTRIBUTES));
			} catch (DllNotFoundException)
			{
				return null;
			}

			Icon theIcon;

			try
			{
				// The icon is cloned because the handle it wraps is destroyed in finally.
				theIcon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
			} catch (ArgumentException)
			{
				return null;
			} finally
			{
				DestroyIcon(shfi.hIcon);
			}

			return theIcon;

		}

		public static Icon GetFolderIcon()
		{
			SHFILEINFO shfi = new SHFILEINFO();

			// Get the folder icon
			IntPtr iconPtr;

			try
			{
				// The name only supplies a path; the directory attribute makes the shell return
				// the generic folder icon.
				iconPtr = SHGetFileInfo("folder", FILE_ATTRIBUTE_DIRECTORY,
								   ref shfi, (uint)Marshal.SizeOf(shfi),
								   (uint)(SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON | SHGFI.SHGFI_USEFILEATTRIBUTES));
			} catch (DllNotFoundException)
			{
				return null;
			}

			Icon result;

			try
			{
				// Unlike GetSystemIcon, an ArgumentException from a zero handle reaches the caller
				// here.
				result = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
			} finally
			{
				DestroyIcon(shfi.hIcon);
			}

			return result;
		}
	}
}
