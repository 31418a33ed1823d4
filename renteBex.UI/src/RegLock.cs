/*
 * Decides whether a UI control is locked by reading a value from a machine-wide registry key. The
 * caller passes an enum member, and that member's name is used as the registry value name.
 */
using Microsoft.Win32;

namespace renteBex.UI
{
    public class RegLock
    {
        /// <summary>
        /// Each member name is looked up as a registry value name, so renaming a member changes
        /// which value is read.
        /// </summary>
        public enum LockedControls { PageStationery, 
PageAction,PageDropZone,PagePdfA,PageGeneral,StationeryFolderSelection ,
            StationeryRefresh,StationeryNew,StationeryAutoRefresh, Split, SplitConfigure, AutoSelectStationery, AutoSelectStationeryConfigure,
            StationerySelect, StationeryAlternateOrientation, StationeryRepeatLast, StationeryOverlay, StationeryDifferentOrientation,
            StationerySkipPages, StationeryUseMargins, StationeryAlign, StationeryPageMargins, Options_StationerySelect,
            Options_SubtypeSelect, Options_UseLastPage, Options_AutoPreview, Options_Overlay, Options_SkipPages, Options_Actions,
            Options_Advanced, Options_AttName}

        public static bool IsLocked(LockedControls ctrl)
        {
            try
            {
                 // Only a value of exactly 1 locks. A missing value returns the default 0. A
                 // missing key makes the null cast throw, and the catch returns false.
                 return ((int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Example Vendor\renteBex.NET Client\Locks", ctrl.ToString(), 0)) == 1;
            }
            catch
            {
                return false;
            }
        }
    }
}
