/*
 * Holds the settings of one catalog field: its id, name and field type, plus regex, removal and
 * trimming options, a substring range, date input and output patterns, and a replacement map. The
 * class only stores these values and performs none of the processing itself. The id comes from the
 * constructor and cannot change afterwards. ToString returns the name, so a list control shows
 * each field by name.
 */
using System;
using System.Collections.Generic;

namespace PDFmdx
{
    /// <summary>
    /// Settings for one catalog field. Name is trimmed when set through the property, but the
    /// constructor stores it as given, so BrimelorCatArea(1, " Date ") keeps the spaces.
    /// </summary>
    public class BrimelorCatArea
    {
        /// <summary>
        /// There is no setter, so the id passed to the constructor is fixed for the object's
        /// lifetime.
        /// </summary>
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            // Because Trim is called on the value, assigning null throws NullReferenceException.
            set
            {
                name = value.Trim();
            }
        }
        /// <summary>
        /// New fields start as BrimelorFieldType.text.
        /// </summary>
        private BrimelorFieldType type = BrimelorFieldType.text;
        public BrimelorFieldType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        private string regex = "";
        public string Regex
        {
            get
            {
                return regex;
            }
            set
            {
                regex = value;
            }
        }
        private string additional = "";
        public string Additional
        {
            get
            {
                return additional;
            }
            set
            {
                additional = value;
            }
        }
        /// <summary>
        /// Remove, TrimStart and TrimEnd are plain strings that start empty. Nothing here checks
        /// their content.
        /// </summary>
        private string remove = "";
        public string Remove
        {
            get
            {
                return remove;
            }
            set
            {
                remove = value;
            }
        }
        private string trimStart = "";
        public string TrimStart
        {
            get
            {
                return trimStart;
            }
            set
            {
                trimStart = value;
            }
        }
        private bool blockStart = false;
        public bool BlockStart
        {
            get
            {
                return blockStart;
            }
            set
            {
                blockStart = value;
            }
        }
        private string trimEnd = "";
        public string TrimEnd
        {
            get
            {
                return trimEnd;
            }
            set
            {
                trimEnd = value;
            }
        }
        private bool blockEnd = false;
        public bool BlockEnd
        {
            get
            {
                return blockEnd;
            }
            set
            {
                blockEnd = value;
            }
        }
        private bool ignoreCase = false;
        public bool IgnoreCase
        {
            get
            {
                return ignoreCase;
            }
            set
            {
                ignoreCase = value;
            }
        }
        private bool ignoreRemove = false;
        public bool IgnoreRemove
        {
            get
            {
                return ignoreRemove;
            }
            set
            {
                ignoreRemove = value;
            }
        }

        private bool removeZero = false;
        public bool RemoveZero
        {
            get
            {
                return removeZero;
            }
            set
            {
                removeZero = value;
            }
        }

        private bool persistent = false;
        public bool Persistent
        {
            get
            {
                return persistent;
            }
            set
            {
                persistent = value;
            }
        }
        private bool removeSpaces = false;
        public bool RemoveSpaces
        {
            get
            {
                return removeSpaces;
            }
            set
            {
                removeSpaces = value;
            }
        }
        /// <summary>
        /// This is an opaque integer that defaults to 0 and is not interpreted in this class.
        /// </summary>
        private int ocrSettings = 0;
        public int OcrSettings
        {
            get
            {
                return ocrSettings;
            }
            set
            {
                ocrSettings = value;
            }
        }

        private bool substring = false;
        public bool Substring
        {
            get
            {
                return substring;
            }
            set
            {
                substring = value;
            }
        }
        /// <summary>
        /// SubstringFrom and SubstringTo both default to 1. No order between them and no range is
        /// enforced here.
        /// </summary>
        private int from = 1;
        public int SubstringFrom
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }
        private int to = 1;
        public int SubstringTo
        {
            get
            {
                return to;
            }
            set
            {
                to = value;
            }
        }
        private bool rev = false;
        public bool SubstringReverse
        {
            get
            {
                return rev;
            }
            set
            {
                rev = value;
            }
        }

        /// <summary>
        /// The date patterns are stored as given. Nothing in this class parses or validates them.
        /// </summary>
        private string dateIn = "dd.mm.yyyy";
        public string DateIn
        {
            get
            {
                return dateIn;
            }
            set
            {
                dateIn = value;
            }
        }
        private string dateOut = "yyyymmdd";
        public string DateOut
        {
            get
            {
                return dateOut;
            }
            set
            {
                dateOut = value;
            }
        }

        /// <summary>
        /// Replace has no setter, and its getter returns this same dictionary instance. Callers
        /// therefore edit the map in place. Keys compare case-sensitively with the default string
        /// comparer, and adding a key that already exists throws ArgumentException.
        /// </summary>
        Dictionary<string, string> replace = new Dictionary<string, string>();
        public Dictionary<string, string> Replace
        {
            get
            {
                return this.replace;
            }
        }

        /// <summary>
        /// The name is stored without trimming, and the constructor accepts null.
        /// </summary>
        public BrimelorCatArea(int id, string name)
        {
            this.id = id;
            this.name = name;
        }
        public override string ToString()
        {
            return name;
        }
    }
}
