/*
 * A split point in a page sequence: a 0-based start page fixed at construction, optional values,
 * and a Pages list that the caller fills with the pages of that part. Sorting a list of splits
 * orders them by start page through CompareTo.
 */
using System;
using System.Collections.Generic;

namespace PDFmdx
{
    internal class Split : IComparable
    {
        private int page;
        private string[] values;
        public List<int> Pages = new List<int>();

        internal string Path 
        { 
            get 
            {
                return path;
            }
            set 
            {
                path = value;
            } 
        }
        private string path = "";

        internal int Page
        {
            get 
            {
                return page;
            }
        }
        internal string[] Values
        {
            get 
            {
                return values;
            }
        }
        internal Split(int page, string[] values)
        {
            this.page = page;
            this.values = values;
        }
        /// <summary>
        /// Orders by subtracting page numbers, so 3 against 7 gives -4. A null argument throws on
        /// b.Page, and a non-Split argument throws on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            Split b = (Split)obj;
            return this.page - b.Page;
        }
    }
}
