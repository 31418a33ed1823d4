/*
 * Asks the Windows shell for a file's type name and its small and large icons, through two
 * SHGetFileInfoA calls made by Init from the constructor. SHGFI_USEFILEATTRIBUTES with normal
 * attributes lets the shell work from the name alone. Dispose releases both icon handles.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace WebService.Core
{
	public class FileInformation : IDisposable
	{
		private const uint SHGFI_TYPENAME = 0x000000400;
		private const uint SHGFI_ICON = 0x000000100;
		private const uint SHGFI_LARGEICON = 0x000000000;
		private const uint SHGFI_SMALLICON = 0x000000001;
		const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
		private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

		// System.Drawing.Icon(s):
		private string typeName;
		private Icon smallIcon;
		private Icon largeIcon;

		// Get file info and icon handle via shell32.dll:
		[DllImport("shell32.dll")]
		private static extern int SHGetFileInfoA(
		  string path, 
		  uint attributes, 
		  ref SHFILEINFO shfi,
		  uint fileInfoSize, 
		  uint flags
		); 
		
		// Release icon handle via user32.dll:
		[DllImport("user32.dll")]
		private static extern int DestroyIcon(IntPtr iconHandle);

		// struct required for SHGetFileInfo:
		internal struct SHFILEINFO 
 		{ 
			/// <summary>
			/// The struct has no CharSet, so its ByValTStr strings marshal as ANSI, matching the A
			/// entry point.
			/// </summary>
			public IntPtr hIcon; 
			public int iIcon; 
			public int dwAttributes; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string szDisplayName; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
			public string szTypeName; 
		}

		private void Init(string fileName)
		{
			SHFILEINFO shinfo=new SHFILEINFO();
			SHGetFileInfoA(
			   fileName, 
			   FILE_ATTRIBUTE_NORMAL, 
			   ref shinfo,
			   (uint)Marshal.SizeOf(shinfo),
			   SHGFI_TYPENAME|SHGFI_ICON|SHGFI_SMALLICON|SHGFI_USEFILEATTRIBUTES);
			smallIcon= Icon.FromHandle(shinfo.hIcon);
			// Only this first call requests the type name, so it is read before shinfo is reused.
			typeName = shinfo.szTypeName;
			// SHGFI_LARGEICON is zero; leaving out SHGFI_SMALLICON is what selects the large icon.
			SHGetFileInfoA(
				fileName, 
				FILE_ATTRIBUTE_NORMAL, 
				ref shinfo,
				(uint)Marshal.SizeOf(shinfo),
				SHGFI_ICON|SHGFI_LARGEICON|SHGFI_USEFILEATTRIBUTES);
			largeIcon=Icon.FromHandle(shinfo.hIcon);
		}

		public FileInformation(string fileName)
		{
			Init(fileName);
		}

		public Icon SmallIcon
		{
			get
			{
				return smallIcon;
			}
		}

		public Icon LargeIcon
		{
			get
			{
				return largeIcon;
			}
		}

		public string FileTypeName
		{
			get
			{
				return typeName;
			}
		}

		/// <summary>
		/// Icon.FromHandle does not take ownership, so each handle needs DestroyIcon besides
		/// disposing the wrapper.
		/// </summary>
		public void Dispose()
		{			
			// release icons:
			if (largeIcon!=null)
			{
				DestroyIcon(largeIcon.Handle);
				largeIcon.Dispose();
			}
			if (smallIcon!=null)
			{
				DestroyIcon(smallIcon.Handle);
				smallIcon.Dispose();
			}
		}

	}
}
