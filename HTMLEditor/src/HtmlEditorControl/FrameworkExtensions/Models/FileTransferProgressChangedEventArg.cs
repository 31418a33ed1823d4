using System;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models {

    /// <summary>
    /// A Custom Event Arg which travels to clients when file upload is 
    /// progressing
    /// </summary>
    public class FileTransferProgressChangedEventArg : EventArgs {

        #region Constructor
        /// <summary>
        /// Initialize event arguments
        /// </summary>
        /// <param name="byteCount">Size of the bytes transferred</param>
        /// <param name="fileSize">Size of the file getting transferred</param>
        /// <param name="percentage">Percentage Complete</param>
        /// <param name="speedKbps">Last Measured Upload Speed in kbytes per second</param>
        public FileTransferProgressChangedEventArg(long byteCount, long fileSize, int percentage, double speedKbps) {

            // Values are stored as given. Nothing checks that byteCount is at most fileSize or
            // that percentage matches their ratio; for example, 512 of 2048 bytes would correspond
            // to 25. ByteCount is private, so handlers can read only FileSize, Percentage and
            // SpeedKbps.
            this.ByteCount = byteCount;
            this.FileSize = fileSize;
            this.Percentage = percentage;
            this.SpeedKbps = speedKbps;

        }
        #endregion

        #region Properties
        /// <summary>
        /// Number of bytes already transferred
        /// </summary>
        private long ByteCount { get; set; }
        /// <summary>
        /// Gets the size of the file getting transferred
        /// </summary>
        public long FileSize { get; private set; }
        /// <summary>
        /// Gets the Number/progress percentage
        /// </summary>
        public int Percentage { get; private set; }
        /// <summary>
        /// Gets the Transfer Speed in Kbps
        /// </summary>
        public double SpeedKbps { get; private set; }
        #endregion

    }

}
