// Stands in for the COM interop of the eDocPort printer-port driver: the Port object that counts
// and names the printers on that port, with the members PdfSignPrinterProfile (032) calls. The
// driver is a COM server that only its printer installs. 032 creates the object by its CLSID
// (Type.GetTypeFromCLSID, Activator.CreateInstance); under Mono that goes through the ole32
// stand-in (stubs/ole32, libole32.so on the library path), whose Port object stands for a machine
// on which no printer uses the eDocPort port.
using System.Runtime.InteropServices;

namespace Interop.eDocPort
{
    [ComImport]
    [Guid("29E396D6-F7FF-45BC-BDB6-B53167A45F44")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Port
    {
        short GetPrintersCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPrinterNameFromIndex(short index);
    }
}
