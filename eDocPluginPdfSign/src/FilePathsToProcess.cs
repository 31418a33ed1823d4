using System;
using System.IO;

namespace eDocPluginPdfSign
{
    /// <summary>
    /// Holds the original input path and two temporary .pdf paths used while one file is processed.
    /// </summary>
    class FilePathsToProcess
    {
        public string inPath = "";
        public string tmpINPath = "";
        public string tmpOUTPath = "";

        public void SetInputPath(string path)
        {
            inPath = path;
            // Only the input is moved now; the output path is just reserved under the temp folder.
            tmpINPath = GetTemFilePath(path, true);
            tmpOUTPath = GetTemFilePath(path, false);
        }

        /// <summary>
        /// Locate a file into a temp path and return the new path
        /// </summary>
        string GetTemFilePath(string path, bool bMove)
        {
            // The random name makes collisions in the temp folder unlikely; the extension is
            // always .pdf.
            string temPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".pdf");

            string newPath = bMove ? path : temPath;
            if (bMove)
            {
                try
                {
                    // If the move fails, the original path is returned and the file is processed
                    // in place.
                    File.Move(path, temPath);
                    newPath = temPath;
                }
                catch (Exception)
                {
                }
            }
            return newPath;
        }

        /// <summary>
        /// Restores a file at inPath, trying the moved input first and the output second; all
        /// failures are silent.
        /// </summary>
        public void ReverseMove()
        {
            bool b = false;
            //move tmpINPath to inPath
            try
            {
                File.Move(tmpINPath, inPath);
                b = true;
            }
            catch (Exception)
            {
            }
            if (b)
                return;

            //if the tmpINPath does not exists, because it was processed in place
            //move tmpOUTPath to inPath
            try
            {
                File.Move(tmpOUTPath, inPath);
                b = true;
            }
            catch (Exception)
            {
            }
        }
    }
}
