// Stands in for the COM interop of the eDocPort printer-port driver: the Port object that counts
// and names the printers on that port, with the members PdfSignPrinterProfile (032) calls. The
// driver is a COM server that only its printer installs; there is none here, and nothing
// implements the interface. 032 creates the object by its CLSID (Type.GetTypeFromCLSID,
// Activator.CreateInstance); Mono has no COM, and a failed creation there ends the process with a
// native assertion before 032's catch is reached. No code of this assembly runs before it.
namespace Interop.eDocPort
{
    public interface Port
    {
        short GetPrintersCount();

        string GetPrinterNameFromIndex(short index);
    }
}
