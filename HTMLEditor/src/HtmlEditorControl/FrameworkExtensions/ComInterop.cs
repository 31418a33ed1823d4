using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// OLE's IPersistStreamInit, through which a browser document saves itself to a stream.
    /// </summary>
    [ComImport, Guid("7FD52380-4E07-101B-AE2D-08002B2EC713"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersistStreamInit
    {
        void GetClassID(out Guid pClassID);
        [PreserveSig] int IsDirty();
        void Load(IStream pstm);
        void Save(IStream pstm, [MarshalAs(UnmanagedType.Bool)] bool fClearDirty);
        void GetSizeMax(out long pcbSize);
        void InitNew();
    }

    /// <summary>
    /// An OLE IStream over a .NET stream.
    /// </summary>
    public class ComStream : IStream
    {
        private readonly Stream _stream;

        public ComStream(Stream stream)
        {
            _stream = stream;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = _stream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            _stream.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = _stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize)
        {
            _stream.SetLength(libNewSize);
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            var buffer = new byte[cb];
            int read = _stream.Read(buffer, 0, (int)cb);
            pstm.Write(buffer, read, pcbWritten);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt64(pcbRead, read);
        }

        public void Commit(int grfCommitFlags)
        {
            _stream.Flush();
        }

        public void Revert()
        {
            throw new NotSupportedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void Stat(out STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new STATSTG { type = 2 /* STGTY_STREAM */, cbSize = _stream.Length };
        }

        public void Clone(out IStream ppstm)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// OLE's undo manager, as far as the editor calls it. The methods before DiscardFrom are
    /// declared only to keep its slot in the interface.
    /// </summary>
    [ComImport, Guid("D001F200-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleUndoManager
    {
        void Open([MarshalAs(UnmanagedType.Interface)] object parentUndo);
        void Close([MarshalAs(UnmanagedType.Interface)] object parentUndo, [MarshalAs(UnmanagedType.Bool)] bool commit);
        void Add([MarshalAs(UnmanagedType.Interface)] object undoUnit);
        void GetOpenParentState(out uint state);
        /// <summary>Discards the given undo unit and all below it; null discards every unit.</summary>
        void DiscardFrom([MarshalAs(UnmanagedType.Interface)] object undoUnit);
    }

    [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleServiceProvider
    {
        [PreserveSig]
        int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }

    /// <summary>
    /// Gets the undo manager of a browser document through its OLE service provider.
    /// </summary>
    public static class OleUndoManagerBuilder
    {
        /// <summary>
        /// The document's undo manager, or null when the document offers none.
        /// </summary>
        public static IOleUndoManager GetUndoManager(object document)
        {
            var serviceProvider = document as IOleServiceProvider;
            if (serviceProvider == null)
                return null;

            Guid undoManagerId = typeof(IOleUndoManager).GUID;
            object undoManager;
            if (serviceProvider.QueryService(ref undoManagerId, ref undoManagerId, out undoManager) != 0)
                return null;
            return undoManager as IOleUndoManager;
        }
    }
}
