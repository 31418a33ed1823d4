using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.InteropServices;


namespace PdfSignPrinterProfile
{
/// <summary>
/// The fixed Guid is the class ID that COM clients use to create this object. With
/// ClassInterfaceType.None, callers see only the members of IPrinterProfile, so a new public method
/// stays hidden until it is added to the interface.
/// </summary>
[Guid("0A20BAC7-CCF7-4A21-AE42-86716100F482")]
[ClassInterface(ClassInterfaceType.None)]
public class PrinterProfile : IPrinterProfile
{
    // Registry path for this product.

    private string regPath = @"SOFTWARE\Northwind Labs\PDFSignPrinterProfile";

    // Application class that enables you to save profiles and print PDF documents with
    // an associated profile.

    PDFSign.PDFSign pdfSign = new PDFSign.PDFSign();

    /// <summary>
    /// COM activation needs a public parameterless constructor, so keep this one even though it is
    /// empty.
    /// </summary>
    public PrinterProfile()
    {
    }

    // Return the number of available eDocPort printers.

    public int GetPrinterCount()
    {
        // Port printing calculator object.

        Interop.eDocPort.Port calc = null;
        
        // Use the port printing calculator to get the current list of ports.

        try
        {
            // The port printing calculator interface.

            Type calcType = Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B"));

            // Create the port printing calculator.

            calc = (Interop.eDocPort.Port)Activator.CreateInstance(calcType);
        }
        catch (Exception)
        {
        }

        // Determine if we can use the port printing calculator.

        if (calc == null)
        {
            // If the port object cannot be created, this reports zero printers rather than passing
            // the error to the COM caller.
            return 0;
        }

        // Get the count of available ports or printers.

        short printerCount = calc.GetPrintersCount();
        // The short count from the port object widens to int without loss.
        return printerCount;
    }


    /// <summary>
    /// Returns the printer name at a position from zero up to one less than GetPrinterCount. It
    /// returns an empty string when the port object cannot be created or no printers exist.
    /// </summary>
    public string GetPrinterName(int index)
    {
        // The handle to the port printing calculator interface.

        Interop.eDocPort.Port calc = null;

        // Use the port printing calculator to get the current list of ports.

        try
        {
            // The port printing calculator interface.

            Type calcType = Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B"));

            // Create the port printing calculator.

            calc = (Interop.eDocPort.Port)Activator.CreateInstance(calcType);
        }
        catch
        {
        }

        // Determine if we can use the port printing calculator.

        if (calc == null)
        {
            // An empty string is the only failure signal, because exceptions are swallowed above.
            return "";
        }

        // Get the count of available ports or printers.

        int printerCount = calc.GetPrintersCount();

        // Return the name associated with the index parameter.

        if (printerCount == 0)
        {
            // When there are no printers, this skips the index lookup and returns an empty name.
            return "";
        }
        else
            return calc.GetPrinterNameFromIndex((short)index);
    }

    // Return the number of profiles stored in the profilesFolder for PDF Sign.

    public int GetProfileCount(string printerName, string profilesFolder)
    {
        // Make sure the profiles folder name is not an empty string.

        if (string.IsNullOrEmpty(profilesFolder))
            return 0;

        // Make sure the profiles folder exists.

        if (!Directory.Exists(profilesFolder))
            return 0;

        // Set PDF Sign to use the specified profiles folder.

        PDFSign.PDFSign.ProfilesFolder = profilesFolder;

        // Get all of the profiles in the specified profiles folder.

        string[] profiles = PDFSign.PDFSign.GetProfiles();

        // Determine if we did not get any profiles.

        if (profiles == null)
            return 0;

        // Get the number of profiles in the profiles folder.

        return profiles.Length;
    }

    // Return the profile at the specified index in the specified profiles folder.

    public string GetProfileName(string printerName, string profilesFolder, int index)
    {
        // Make sure the index is not less than zero.

        if (index < 0)
            return "";

        // Set PDF Sign to use the specified profile folder.

        PDFSign.PDFSign.ProfilesFolder = profilesFolder;

        // Get all of the profiles in the specified profiles folder.

        string[] profiles = PDFSign.PDFSign.GetProfiles();

        // Make sure that the specified index is valid.

        if (index >= profiles.Length)
            return "";

        // Return the specified profile name.

        return profiles[index];
    }

    // Get the profile folder associated with the specified printer's options that are
    // saved in the registry.

    public string GetProfilesFolder(string printerName)
    {
        // The specified profiles folder name.

        string profilesFolder = "";

        // The registry path for the specified printer.

        string path = $"{regPath}\\{printerName}";

        // Open the subkey of the registry for reading only.

        using (RegistryKey subkey = Registry.CurrentUser.OpenSubKey(path))
        {
            // If the printer's key is missing, subkey is null and GetValue throws. The catch then
            // leaves profilesFolder as an empty string. A value that is not a string also ends
            // here through the failed cast.
            try
            {
                // Get the value of the registry key for printerName with the name Folder.

                profilesFolder = (string)subkey.GetValue("Folder", "");

                // Close the registry key.

                subkey.Close();
            }
            catch
            {
            }
        }

        // An empty string means either no key or no Folder value, and callers cannot tell which.
        return profilesFolder;
    }

    // Set the profile folder for the specified printer's options that are saved in
    // the registry.

    public void SetProfilesFolder(string printerName, string profileFolder)
    {
        // The registry path for the specified printer.

        string path = $"{regPath}\\{printerName}";

        // Failures from the registry write are swallowed, so the caller never learns the folder
        // was not saved.
        try
        {
            // Create the subkey of the registry for writing.

            using (RegistryKey subkey = Registry.CurrentUser.CreateSubKey(path))
            {
                // Determine if we were able to create the subkey.

                if (subkey != null)
                {
                    // Set the value of the Folder registry subkey entry to the specified
                    // profiles folder.

                    subkey.SetValue("Folder", profileFolder);

                    // Close the registry key.

                    subkey.Close();
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reads the profile chosen for the printer. A missing key gives an empty string, while an
    /// existing key without a Profile value gives "Default".
    /// </summary>
    public string GetPrinterProfile(string printerName)
    {
        // Initialize a default profile name for PDF Sign.

        string profileName = "";

        // The registry path for the specified printer.

        string path = $"{regPath}\\{printerName}";

        // Open the subkey of the registry for reading only.

        using (RegistryKey subkey = Registry.CurrentUser.OpenSubKey(path))
        {
            // Determine if we were able to open the subkey.

            if (subkey != null)
            {
                // The catch covers a Profile value that is not a string. The failed cast then
                // leaves profileName as an empty string.
                try
                {
                    // Get the value of the registry key for printerName with the name Profile
                    // and store it in profileName.

                    profileName = (string)subkey.GetValue("Profile", "Default");
                }
                catch
                {
                }

                // Close the registry key.

                subkey.Close();
            }
        }

        // Callers must handle both the empty string and "Default" results.
        return profileName;
    }

    /// <summary>
    /// Saves the profile name under the printer's own subkey, next to its Folder value. Any failure
    /// is silently ignored.
    /// </summary>
    public void SetPrinterProfile(string printerName, string profileName)
    {
        // The registry path for the specified printer.

        string path = $"{regPath}\\{printerName}";

        // Create the subkey of the registry for writing.

        try
        {
            // CreateSubKey opens the key if it already exists, so repeated calls overwrite Profile
            // rather than fail.
            using (RegistryKey subkey = Registry.CurrentUser.CreateSubKey(path))
            {
                // Determine if we were able to create the subkey.

                if (subkey != null)
                {
                    // Set the value of the Profile registry subkey entry to the specified
                    // profile name.

                    subkey.SetValue("Profile", profileName);

                    // Close the registry key.

                    subkey.Close();
                }
            }
        }
        catch
        {
        }
    }
}
}
