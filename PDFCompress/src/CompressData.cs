using System.Collections.Generic;

namespace PDFCompress
{
    /// <summary>
    /// Used to transfer compression data from the GUI to the converter.
    /// </summary>
    public class CompressData
    {
        /// <summary>
        /// List of errors.
        /// </summary>
        private List<string> errors = new List<string>();
        /// <summary>
        /// List of errors.
        /// </summary>
        public List<string> Errors
        {
            // Always returns the same list instance, so callers add to and clear this one list.
            get
            {
                return errors;
            }
        }
        /// <summary>
        /// Suffix to be added to the output file.
        /// </summary>
        public string Suffix
        {
            get;
            set;
        }
        /// <summary>
        /// Copy data to another CompressData object.
        /// </summary>
        /// <param name="newData">New compression data.</param>
        public void CopyTo(CompressData newData)
        {
            // Only Suffix is copied; the error list of the target is left as it was and never
            // shared.
            newData.Suffix = this.Suffix;
        }
    }
}
