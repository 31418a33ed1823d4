using System;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace NETCommon.Shell
{
	/// <summary>
	/// Represents remote file info
	/// </summary>
	public class RemoteNameInfo
	{
		private string universalName;
		private string connectionName;
		private string remainingPath;

		/// <summary>
		/// Constructor
		/// </summary>
		public RemoteNameInfo(string universalName,string connectionName,string remainingPath)
		{
			this.universalName=universalName;
			this.connectionName=connectionName;
			this.remainingPath=remainingPath;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RemoteNameInfo():
			this("","","")
		{
		}

		/// <summary>
		/// Gets the UNC path for a reconnected drive
		/// </summary>
		public string UniversalName{get{return universalName;}}

		/// <summary>
		/// Gets the local path for the network drive
		/// </summary>
		public string ConnectionName{get{return connectionName;}}

		/// <summary>
		/// Gets the remaining path if the lpLocalName parameter is not NULL. Otherwise, this member is NULL
		/// </summary>
		public string RemainingPath{get{return remainingPath;}}
	}

	/// <summary>
	/// Provides file services
	/// </summary>
	public class FileName
	{
		/// <summary>
		/// Specifies maximum iterations to create a unique path
		/// </summary>
		public const int MaxIterations=10000;
		private static string tmpFolderName="nc";
		private static string tmpPrefix="nc";
		/// <summary>
		/// Shared by every thread; change it only through IncCounter so that temp names stay
		/// distinct within the process.
		/// </summary>
		public static long tmpCounter=0;
		/// <summary>
		/// With the default of 1, SafeDeleteFile makes one attempt and then sleeps one second
		/// before failing.
		/// </summary>
		private static int maxDeleteTries=1;

		private const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;
		private const int REMOTE_NAME_INFO_LEVEL = 0x00000002;
		private const int ERROR_MORE_DATA = 234;
		private const int NOERROR=0;
		private const UInt32 MAX_PREFERRED_LENGTH = 0xFFFFFFFF;  // enumerate all entries
		private const int NERR_Success=0;

		#region Methods imported from mpr.dll and Netapi32.dll

		[DllImport("mpr.dll",CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U4)]
		static extern int WNetGetUniversalNameW (string lpLocalPath, 
			[MarshalAs (UnmanagedType.U4)] int dwInfoLevel, IntPtr lpBuffer, 
			[MarshalAs (UnmanagedType.U4)] ref int lpBufferSize);		

		[DllImport("Netapi32.dll",SetLastError=true)]
		static extern int NetApiBufferFree(
			IntPtr Buffer );

		[DllImport("Netapi32.dll",CharSet=CharSet.Unicode)]
		static extern int NetShareEnum(
			string ServerName,
			int level,
			ref IntPtr bufPtr,     
			uint prefmaxlen,
			ref int entriesread,
			ref int totalentries,
			ref int resume_handle
			);

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct SHARE_INFO_2
		{
			public string shi2_netname;
			[MarshalAs (UnmanagedType.U4)]
			public int shi2_type;
			public string shi2_remark;
			[MarshalAs (UnmanagedType.U4)]
			public int shi2_permissions;
			[MarshalAs (UnmanagedType.U4)]
			public int shi2_max_uses;
			[MarshalAs (UnmanagedType.U4)]
			public int shi2_current_uses;
			public string shi2_path;
			public string shi2_passwd;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct REMOTE_NAME_INFO
		{
			public IntPtr lpUniversalName;
			public IntPtr lpConnectionName;
			public IntPtr remainingPath;
		}
		#endregion

		/// <summary>
		/// Removes all invalid characters 
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="replaceWith">Specifies the character that replaces the invalid characters</param>
		/// <param name="isFile">Indicates this is a file that contains the invalid characters or a folder</param>
		/// <returns>string</returns>
		public static string ReplaceNotAllowed(string fileName,string replaceWith,bool isFile)
		{
			string s=fileName;

			Char[] Invalids;
			// GetInvalidPathChars is a smaller set than GetInvalidFileNameChars, so folder mode
			// leaves separators such as '\\' and ':' in place.
			if (isFile)
				Invalids=Path.GetInvalidFileNameChars();
			else
				Invalids=Path.GetInvalidPathChars();

			foreach (char c in Invalids)
			{
				// '.' never appears in either invalid set, so this check has no effect on the
				// result.
				if (c=='.')
					continue;

				// replaceWith may be longer than one character, in which case the result grows; an
				// empty string simply removes the character.
				s=s.Replace(c.ToString(),replaceWith);
			}

			return s; 
		}


		/// <summary>
		/// Gets or sets a temporary folder name (Default is 'nc')
		/// </summary>
		public static string TmpFolderName
		{
			get
			{
				return tmpFolderName;
			}
			set
			{
				tmpFolderName=value;
			}
		}

		/// <summary>
		/// Gets or sets a temporary files prefix
		/// </summary>
		public static string TmpPrefix
		{
			get
			{
				return tmpPrefix;
			}
			set
			{
				tmpPrefix=value;
			}
		}
		public static string TmpFolderPath { get; set; }

		/// <summary>
		/// System.Threading.Interlocked.Increment the tmpCounter
		/// </summary>
		/// <returns>long</returns>
		public static long IncCounter()
		{
			return Interlocked.Increment(ref tmpCounter);
		}

		/// <summary>
		/// Gets a temporary prefix
		/// </summary>
		/// <returns>string</returns>
		public static string PrefixCounter()
		{
			return string.Format("{0}{1}",TmpPrefix,IncCounter());
		}

		/// <summary>
		/// Generates a temporary file
		/// </summary>
		/// <param name="ext">Specifies the file extension</param>
		/// <returns>string</returns>
		public static string GetTempFile(string ext)
		{
			string t=Path.GetTempPath();

			// Uses TmpFolderPath only if it is set and already exists; otherwise falls back to
			// "<system temp>\\<TmpFolderName>", which is created when missing.
			if (!string.IsNullOrEmpty(TmpFolderPath) && Directory.Exists(TmpFolderPath))
			{
				t = TmpFolderPath;
			}
			else
			{
				t = Path.Combine(t, TmpFolderName);
				if (!Directory.Exists(t)) Directory.CreateDirectory(t);

			}

			// If the process id cannot be read, 0 goes into the name and the counter still
			// separates names.
			int p=0;
			try
			{
				using(Process app=Process.GetCurrentProcess())
				{
					p=app.Id;
				}
			}
			catch {;}

			DateTime dt=DateTime.Now;
			string fileName=
				dt.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)
				+dt.Millisecond.ToString()
				+"$"+p.ToString()
				+"_"
				+PrefixCounter()+"."+
				ext.Trim(new char[]{'.'});
			t = Path.Combine(t, fileName);

			return t;
		}

		public static void SafeDeleteFiles(string[] files)
		{
			foreach (string f in files)
				SafeDeleteFile(f);
		}

		public static int MaxDeleteTries
		{
			get
			{
				return maxDeleteTries;
			}
			set
			{
				maxDeleteTries=value;
			}
		}
		/// <summary>
		/// Safely deletes file
		/// </summary>
		/// <param name="filePath">File path to delete</param>
		/// <returns>bool</returns>
		public static bool SafeDeleteFile(string filePath)
		{
			try
			{
				if (string.IsNullOrEmpty(filePath))
					return false;

				if (!File.Exists(filePath))
					return false;

				int tries=MaxDeleteTries;
				while (tries>0)
				{
					try
					{
						File.Delete(filePath);
						return true;
					}
					catch
					{
						Thread.Sleep(1000);
					}
					tries--;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Safe move file
		/// </summary>
		/// <param name="src">Source file path</param>
		/// <param name="dst">Destination file path</param>
		/// <returns>bool</returns>
		public static bool SafeMoveFile(string src,string dst)
		{
			try
			{
				if (!SafeFileExists(src))
					return false;
				return
					SafeCopyFile(src,dst,true) && SafeDeleteFile(src);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Launches a file safely
		/// </summary>
		/// <param name="filePath">File path to launch</param>
		/// <returns>bool</returns>
		public static bool SafeLaunchFile(string filePath)
		{
			try
			{
				if (!SafeFileExists(filePath))
					return false;

				// The Process object is disposed at once; the launched program keeps running.
				// Start may return null when an existing process handles the file, and disposing
				// null inside using is allowed.
				// Mono's shell opens no document: on Unix xdg-open does, given '/' separators.
				using(Process p=Environment.OSVersion.Platform == PlatformID.Unix ? Process.Start("xdg-open", "\"" + filePath.Replace('\\', '/') + "\"") : Process.Start(filePath))
				{
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Shows the file in its folder (selected, where the shell can do that)
		/// </summary>
		/// <param name="filePath">File path to show</param>
		/// <returns>bool</returns>
		public static bool SafeOpenFileLocation(string filePath)
		{
			try
			{
				if (!SafeFileExists(filePath))
					return false;

				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					using (Process.Start("explorer.exe", "/select,\"" + filePath + "\"")) { }
				else
					using (Process.Start(Path.GetDirectoryName(Path.GetFullPath(filePath)))) { }
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Safely deletes folder
		/// </summary>
		/// <param name="folder">Folder path to delete</param>
		/// <param name="recursive">Specifies whether to delete files recursively</param>
		/// <returns>bool</returns>
		public static bool SafeDeleteFolder(string folder,bool recursive)
		{
			if (string.IsNullOrEmpty(folder))
				return false;
			else
			{
				try
				{
					if (!Directory.Exists(folder))
						return false;
					Directory.Delete(folder,recursive);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Deletes all files in the specified folder
		/// </summary>
		/// <param name="folder">Folder path wtich its files should be deleted</param>
		/// <returns>bool</returns>
		public static bool SafeClearFolder(string folder)
		{
			// Returns true even when some deletes fail, because SafeDeleteFile's results are
			// ignored. Subfolders are not touched.
			try
			{
				if (string.IsNullOrEmpty(folder))
					return false;

				if (!Directory.Exists(folder))
					return false;

				foreach(string f in Directory.GetFiles(folder))
					SafeDeleteFile(f);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Safe copy file
		/// </summary>
		/// <param name="srcFile">Source file path</param>
		/// <param name="folder">Destination folder to copy to</param>
		/// <param name="overwrite">If true force overwrite destination file</param>
		/// <returns>bool</returns>
		public static bool SafeCopyFileToFolder(string srcFile,string folder, bool overwrite)
		{
			try
			{
				string dest=Path.Combine(folder,Path.GetFileName(srcFile));
				return SafeCopyFile(srcFile,dest,overwrite);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Safe copy file
		/// </summary>
		/// <param name="srcFile">Source file path</param>
		/// <param name="dstFile">Destination file path</param>
		/// <param name="overwrite">If true force overwrite destination file</param>
		/// <returns>bool</returns>
		public static bool SafeCopyFile(string srcFile,string dstFile,bool overwrite)
		{
			try
			{
				// When overwrite is false and the target exists, this reports success without
				// copying, so callers cannot tell a skipped copy from a real one.
				if (!overwrite && File.Exists(dstFile))
					return true;
				RemoveReadOnly(srcFile);
				// File.Copy with overwrite fails on a read-only target, so that attribute is
				// cleared first.
				RemoveReadOnly(dstFile);
				File.Copy(srcFile,dstFile,overwrite);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Resets file attribute to ReadWrite
		/// </summary>
		/// <param name="file">Specifies file path</param>
		/// <returns>bool</returns>
		public static bool RemoveReadOnly(string file)
		{
			// A missing file counts as success, so callers can run this on a destination before it
			// exists.
			try
			{
				if (!File.Exists(file))
					return true;

				FileAttributes attr=File.GetAttributes(file);
				if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					attr &= ~FileAttributes.ReadOnly;
					File.SetAttributes(file, attr);
					return true;
				}
				else
					return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Copies file and return any exception throwed if error if found
		/// </summary>
		/// <param name="src">Source file path</param>
		/// <param name="dst">Destination file path</param>
		public static void VerySafeCopyFileThrowOnError(string src,string dst)
		{
			string errorMessage="";
			if (!VerySafeCopyFile(src, dst, out errorMessage))
				throw new Exception(errorMessage);
		}

		/// <summary>
		/// Copies file and return any exception throwed if error if found
		/// </summary>
		/// <param name="src">Source file path</param>
		/// <param name="dst">Destination file path</param>
		/// <param name="errorMessage">This parameter will have a value if an error occured</param>
		/// <returns>bool</returns>
		public static bool VerySafeCopyFile(string src,string dst, out string errorMessage)
		{
			Exception ex=null;
			errorMessage="";

			try
			{
				if (!SafeFileExists(src))
				{
					throw new Exception("The source file does not exists");
				}

				// SafeGetFileSize also returns 0 on any error, so "missing" and "empty" cannot be
				// told apart here.
				if(SafeGetFileSize(src)==0)
				{
					throw new Exception("The source file does not exists or its length is 0 byte");
				}

				RemoveReadOnly(dst);
				File.Copy(src,dst,true);

				if(SafeGetFileSize(dst)==0)
				{
					throw new Exception("The file was not copied or the destination file length is 0 byte");
				}

				if (SafeGetFileSize(src) != SafeGetFileSize(dst))
				{
					throw new Exception("Not all data was copied to the destination file");
				}

			}
			catch(UnauthorizedAccessException e)
			{
				ex = e;
			}
			catch(IOException e)
			{
				ex = e;
			}
			catch(Exception e)
			{
				ex = e;
			}

			if (ex!=null)
			{
				errorMessage = Utils.GetExceptionMessage(ex);
			}
			return ex==null;
		}

		/// <summary>
		/// Safely rename file
		/// </summary>
		/// <param name="srcFile">Source file path</param>
		/// <param name="dstFile">Destination file path</param>
		/// <returns>bool</returns>
		public static bool SafeRenameFile(string srcFile,string dstFile)
		{
			try
			{
				RemoveReadOnly(srcFile);
				RemoveReadOnly(dstFile);
				File.Move(srcFile,dstFile);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Checks if file exists
		/// </summary>
		/// <param name="filePath">Source file path</param>
		/// <returns>bool</returns>
		public static bool SafeFileExists(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
				return false;
			try
			{
				return File.Exists(filePath);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if folder exists
		/// </summary>
		/// <param name="folderPath">Folder path to check</param>
		/// <returns>bool</returns>
		public static bool SafeFolderExists(string folderPath)
		{
			if (string.IsNullOrEmpty(folderPath))
				return false;
			try
			{
				return Directory.Exists(folderPath);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Create new folder
		/// </summary>
		/// <param name="folder">Folder to create</param>
		/// <returns>bool</returns>
		public static bool SafeCreateFolder(string folder)
		{
			if (string.IsNullOrEmpty(folder))
				return false;
			else
			{
				try
				{
					if (!SafeFolderExists(folder))
						Directory.CreateDirectory(folder);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Gets a file size
		/// </summary>
		/// <param name="filePath">File path to get its size</param>
		/// <returns>long</returns>
		public static long SafeGetFileSize(string filePath)
		{
			try
			{
				if (string.IsNullOrEmpty(filePath))
					return 0L;
				if (!File.Exists(filePath))
					return 0L;
				FileInfo info = new FileInfo(filePath);
				return info.Length;
			}
			catch
			{
				return 0L;
			}
		}

		/// <summary>
		/// Gets the file name placed in a new folder ( folder\file.txt )
		/// </summary>
		/// <param name="file">File name or path</param>
		/// <param name="newFolder">The new folder wich the file will stay in</param>
		/// <returns>string</returns>
		public static string ChangeFolderOfFile(string file,string newFolder)
		{
			return Path.Combine(newFolder,Path.GetFileName(file));
		}

		/// <summary>
		/// Checks whether the file name or path exists in the specified folder
		/// </summary>
		/// <param name="fileNameOrPath">File name or path</param>
		/// <param name="anotherFolder">Folder to explore</param>
		/// <returns>bool</returns>
		public static bool IsFileExistsInAnotherFolder(string fileNameOrPath, string anotherFolder)
		{
			string file="";
			// A name containing '\\' is treated as a path and reduced to its file name; otherwise
			// it is joined to the folder as given, including any '/' parts.
			if (fileNameOrPath.IndexOf('\\')>=0)
				file = ChangeFolderOfFile(fileNameOrPath, anotherFolder);
			else
				file = Path.Combine(anotherFolder, fileNameOrPath);
			try
			{
				return File.Exists(file);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Creates a unique file path
		/// </summary>
		/// <param name="fileName">File path used to generate a new file name</param>
		/// <param name="maxIterations">Maximum iterations to create a unique path</param>
		/// <returns>string</returns>
		public static string GetUniquePath(string fileName,int maxIterations)
		{
			try
			{
				if (!File.Exists(fileName))
					return fileName;

				string folder=Path.GetDirectoryName(fileName);
				string fn=Path.GetFileNameWithoutExtension(fileName);
				string ex=Path.GetExtension(fileName);
				for (int i=1;i<maxIterations;i++)
				{
					string newFile=string.Format("{0} ({1}){2}",fn,i,ex);
					string s=Path.Combine(folder,newFile);
					if (!File.Exists(s))
						return s;
				}
				throw new FileNameException("Error creating unique path.");
			}
			catch(FileNameException fe) { throw fe; }
			catch(Exception e)
			{
				throw new FileNameException("Error creating unique path",e);
			}
		}

		/// <summary>
		/// Creates a unique file path
		/// </summary>
		/// <param name="fileName">File path used to generate a new file name</param>
		/// <returns>string</returns>
		public static string GetUniquePath(string fileName)
		{
			return GetUniquePath(fileName,MaxIterations);
		}

		/// <summary>
		/// Gets a network UNC path from a local path
		/// </summary>
		/// <param name="path">Local path</param>
		/// <returns>string</returns>
		public static string GetUNCPath(string path)
		{
			return GetUNCPath(path,false);
		}

		/// <summary>
		/// Gets a network UNC path from a local path
		/// </summary>
		/// <param name="path">Local path</param>
		/// <param name="throwOnError">Throw an exception on error</param>
		/// <returns>string</returns>
		public static string GetUNCPath(string path,bool throwOnError)
		{
			try
			{
				path=path.TrimEnd(new char[]{'\\'}) + "\\";
				Uri u=new Uri(path);
				if (u.IsUnc)
					return path;

				string driveLetter="";
				int x=path.IndexOf(':');
				// Paths with no drive colon, such as relative paths, are returned unchanged with
				// the appended '\\'.
				if (x>0)
					driveLetter=path.Substring(0,x)+":\\";
				else
					return path;

				RemoteNameInfo remoteInfo=GetRemoteNameInfo(path,false);
				// No mapped network drive, so the code looks for a local share whose path is
				// exactly the drive root, for example "D:\\" shared as "data" turns "D:\\x\\y"
				// into "\\\\HOST\\data\\x\\y". Shares of subfolders are not matched.
				if (remoteInfo==null)
				{
					string res="\\\\"+Environment.MachineName+"\\";
					string localPath=GetSharePath(driveLetter);

					if (localPath!="")
						res+= localPath;
					else
						return path;
					return (res+path.Substring(x+1)).TrimEnd(new char[]{'\\'});
				}
				return remoteInfo.UniversalName.TrimEnd(new char[]{'\\'});
				
			}
			catch(Exception e)
			{
				if (throwOnError)
					throw e;
				// Without throwOnError, any failure gives "", while "no mapping found" gives the
				// input path back.
				return "";
			}
		}

        private static string GetSharePath(string localPath)
        {
            int entriesRead = 0;
            int totalEntries = 0;
            int resumeHandle = 0;
            int res = 0;

            do
            {
                IntPtr ptr = IntPtr.Zero;

                try
                {
                    // Level 2 fills SHARE_INFO_2 records, which include the local path. The resume
                    // handle carries the position across calls while the result is
                    // ERROR_MORE_DATA.
                    res = NetShareEnum(null, 2, ref ptr, MAX_PREFERRED_LENGTH, ref entriesRead, ref totalEntries, ref resumeHandle);

                    if ((res == 0 || res == ERROR_MORE_DATA))
                    {
                        IntPtr iter = ptr;

                        for (int i = 0; i < entriesRead; i++)
                        {

                            SHARE_INFO_2 shi = (SHARE_INFO_2)Marshal.PtrToStructure(iter, typeof(SHARE_INFO_2));

                            // Matching ignores case, since Windows paths are case-insensitive. The
                            // returned value comes out of the native buffer but is already a
                            // managed string, so it remains valid after the buffer is freed in the
                            // finally block.
                            if (shi.shi2_path.ToLower() == localPath.ToLower())
                                return shi.shi2_netname;

                            // Records lie next to each other in the buffer, so the pointer moves
                            // forward by the marshalled struct size.
                            iter = new IntPtr(iter.ToInt64() + Marshal.SizeOf(typeof(SHARE_INFO_2)));
                        }
                    }

                }
                finally
                {
                    if (ptr != IntPtr.Zero) //Free memory allocated by NetShareEnum
                        NetApiBufferFree(ptr);
                }
            }
            while (res == ERROR_MORE_DATA);
            return "";
        }

		/// <summary>
		/// Gets remote file information
		/// </summary>
		/// <param name="path">Local file path</param>
		/// <param name="throwOnError">Indicates whether the function should ignore erros or throw an exception</param>
		/// <returns>RemoteNameInfo</returns>
		public static RemoteNameInfo GetRemoteNameInfo(string path, bool throwOnError)
		{
			try
			{
				int size = 0;
				int apiRes = 0;
				IntPtr buffer = IntPtr.Zero;

				// The first call is a size probe. ERROR_MORE_DATA is the expected answer and sets
				// size; any other code, such as a drive that is not a network drive, becomes an
				// exception.
				if ((apiRes = WNetGetUniversalNameW(path, REMOTE_NAME_INFO_LEVEL, (IntPtr) IntPtr.Size, ref size)) != ERROR_MORE_DATA)
					throw new System.ComponentModel.Win32Exception(apiRes);

				buffer = Marshal.AllocCoTaskMem(size);

				try 
				{
					if ((apiRes = WNetGetUniversalNameW(path, REMOTE_NAME_INFO_LEVEL, buffer, ref size)) != 0) 
						throw new System.ComponentModel.Win32Exception(apiRes);

					// The three strings point inside the same buffer, so they must be copied out
					// before the finally block frees it.
					REMOTE_NAME_INFO remoteName=(REMOTE_NAME_INFO) Marshal.PtrToStructure(buffer, typeof(REMOTE_NAME_INFO));
					RemoteNameInfo info=new RemoteNameInfo(Marshal.PtrToStringAuto(remoteName.lpUniversalName),
						Marshal.PtrToStringAuto(remoteName.lpConnectionName),
						Marshal.PtrToStringAuto(remoteName.remainingPath));
					
					return info;
				}
				finally 
				{
					if (buffer != IntPtr.Zero) Marshal.FreeCoTaskMem(buffer);
				}

			}
			catch(Exception e)
			{
				if (throwOnError)
					throw e;
				return null;
			}

		}

		/// <summary>
		/// Changes file folder path
		/// </summary>
		/// <param name="file">File path</param>
		/// <param name="fileRootFolder">File parent folder</param>
		/// <param name="newRootFolder">The new root</param>
		/// <returns>string</returns>
		public static string ChangeFolderOfFile(string file,string fileRootFolder, string newRootFolder)
		{
			// Keeps the part of the file's folder below fileRootFolder and re-roots it under
			// newRootFolder, for example "C:\\a\\b\\f.txt" with root "C:\\a" and new root "D:\\n"
			// gives "D:\\n\\b\\f.txt". The prefix is cut by length only and is never checked to
			// match.
			string fo=Path.GetDirectoryName(file).TrimEnd(new char[]{'\\'});
			fileRootFolder=fileRootFolder.TrimEnd(new char[]{'\\'});
			string ex="";
			if (fo.Length>fileRootFolder.Length)
			{
				ex = fo.Substring(fileRootFolder.Length).TrimStart(new char[]{'\\'}).TrimEnd(new char[]{'\\'}).Trim();

			}

			string res=newRootFolder.TrimEnd(new char[]{'\\'});
			if (!string.IsNullOrEmpty(ex))
			{
				res = res+"\\"+ex;
			}
			res += "\\" ;
			res+=Path.GetFileName(file);

			return res;
		}

		public static string ChangeFolderOfFile(string file,string fileRootFolder, string newRootFolder,bool createFolder)
		{
			string newFileName=ChangeFolderOfFile(file,fileRootFolder,newRootFolder);
			if (createFolder)
			{
				string folder=Path.GetDirectoryName(newFileName);
				SafeCreateFolder(folder);
			}
			return newFileName;
		}

		/// <summary>
		/// Checks whether folder paths are the same
		/// </summary>
		/// <param name="p1">Folder path 1</param>
		/// <param name="p2">Folder path 2</param>
		/// <returns>bool</returns>
		public static bool IsPathEqual(string p1,string p2)
		{
			// Compares case-insensitively, ignoring trailing spaces and backslashes, so "C:\\A\\"
			// equals "c:\\a". No normalisation of "." or ".." is done.
			string x=p1.ToLower().TrimEnd().TrimEnd(new char[]{'\\'}).TrimEnd();
			string x2=p2.ToLower().TrimEnd().TrimEnd(new char[]{'\\'}).TrimEnd();
			return x==x2;
		}

		/// <summary>
		/// Gets a folder name from a folder path
		/// </summary>
		/// <param name="folderPath">Folder path</param>
		/// <returns>string</returns>
		public static string GetFolderName(string folderPath)
		{
			if (string.IsNullOrEmpty(folderPath))
				return "";
			// GetDirectoryName removes the last part, so "C:\\a\\b" gives "a". A trailing '\\'
			// gives "b" instead. A root such as "C:\\" makes s null and throws.
			string s=Path.GetDirectoryName(folderPath);
			int x=s.LastIndexOf('\\');
			if (x<0)
				return s;
			return s.Substring(x+1);
		}

		public static string ExpandENV(string fileOrFolder)
		{
			try
			{
				if (string.IsNullOrEmpty(fileOrFolder))
					return fileOrFolder;

				return Environment.ExpandEnvironmentVariables(fileOrFolder);

			}
			catch
			{
				return fileOrFolder;
			}
		}
	}

	/// <summary>
	/// File name\path exceptions
	/// </summary>
	public class FileNameException : Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FileNameException(string message) : base (message)
		{
		}

		/// <summary>
		/// Consturctor
		/// </summary>
		public FileNameException(string message,Exception innerException)  : base(message,innerException)
		{
		}
	}
}
