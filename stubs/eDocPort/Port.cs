// Stands in for the COM interop of the eDocPort printer-port driver: the Port object that counts
// and names the printers on that port, with the members PdfSignPrinterProfile (032) calls. The
// driver is a COM server that only its printer installs; there is none here, so nothing
// implements the interface and the printer list stays empty.
namespace Interop.eDocPort
{
    public interface Port
    {
        short GetPrintersCount();

        string GetPrinterNameFromIndex(short index);
    }
}
