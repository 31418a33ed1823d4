using System.IO;

namespace PDFCompress
{
    /// <summary>
    /// Used for asynchronous conversions.
    /// </summary>
    public class AsyncData : CompressData
    {
        /// <summary>
        /// Input file.
        /// </summary>
        public string InputFile
        {
            get;
            private set;
        }
        /// <summary>
        /// Output file.
        /// </summary>
        public string OutputFile
        {
            get;
            private set;
        }
        /// <summary>
        /// Input stream.
        /// </summary>
        public Stream InputStream
        {
            get;
            private set;
        }
        /// <summary>
        /// Output stream.
        /// </summary>
        public Stream OutputStream
        {
            get;
            private set;
        }
        /// <summary>
        /// For multithreaded mode.
        /// </summary>
        internal string[] Parts
        {
            get;
            set;
        }
        /// <summary>
        /// For multithreaded mode.
        /// </summary>
        internal string Path
        {
            get;
            set;
        }
        /// <summary>
        /// Превью процент сжатия. Если -1 - не удалось.
        /// </summary>
        internal float Compression
        {
            // Starts at 0 and holds a preview percentage; -1 marks a preview that failed, so
            // readers must check for -1 before showing it as a number.
            get;
            set;
        } = 0f;
        /// <summary>
        /// Определяет текущее состояние обработки данного файла.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Ничего еще не начато.
            /// </summary>
            started,
            /// <summary>
            /// Идет обработка.
            /// </summary>
            working,
            /// <summary>
            /// Обработка завершена.
            /// </summary>
            succeeded,
            /// <summary>
            /// Обработка завершена. Ошибка.
            /// </summary>
            error
        }
        /// <summary>
        /// Текущее состояние обработки файла.
        /// </summary>
        public Status ProcessingStatus
        {
            // Only code in this assembly can move the state, while outside code, such as the form,
            // can only read it.
            get;
            internal set;
        }
        /// <summary>
        /// Был ли файл сохранен в процессе работы.
        /// </summary>
        public bool Saved
        {
            get;
            set;
        }
        /// <summary>
        /// Called after conversion is complete.
        /// </summary>
        public delegate void FinishedDelegate();
        /// <summary>
        /// Called after conversion is complete.
        /// </summary>
        public event FinishedDelegate Finished = null;
        /// <summary>
        /// Called after conversion is complete.
        /// </summary>
        internal void RiseFinished()
        {
            // If the event is not empty.
            if(Finished != null)
                Finished();
        }

        /// <summary>
        /// Конструктор для работы по потокам.
        /// </summary>
        /// <param name="inputStream">Входящий поток.</param>
        /// <param name="outputStream">Выходящий поток.</param>
        public AsyncData(Stream inputStream, Stream outputStream)
        {
            // Init runs first so every member starts from a known default, then the stream pair
            // replaces the null streams; the file names stay empty strings, not null.
            Init();
            InputStream = inputStream;
            OutputStream = outputStream;
        }

        /// <summary>
        /// Конструктор для работы по файлам.
        /// </summary>
        /// <param name="inputFile">Входящий файл.</param>
        /// <param name="outputFile">Выходящий файл.</param>
        public AsyncData(string inputFile, string outputFile)
        {
            // Init runs first, then the file pair replaces the empty names; both streams stay null
            // in this mode.
            Init();
            InputFile = inputFile;
            OutputFile = outputFile;
        }

        /// <summary>
        /// Конструктор для работы Drag&Drop[preview файла].
        /// </summary>
        /// <param name="filePath">Путь к файлу.</param>
        public AsyncData(string filePath)
        {
            // Only the input path is set, so OutputFile stays an empty string and this object
            // carries no output target.
            Init();
            InputFile = filePath;
            // Init has already set started, so this repeats the same state and changes nothing.
            ProcessingStatus = Status.started;
        }
        /// <summary>
        /// Стартовая инициализация.
        /// </summary>
        private void Init()
        {
            // Every constructor calls this, so a new object is never left with null file names or
            // null Path; only the streams and Parts default to null.
            InputStream = null;
            OutputStream = null;
            InputFile = "";
            OutputFile = "";
            ProcessingStatus = Status.started;
            Parts = null;
            Path = "";
            Saved = false;
        }
    }
}
