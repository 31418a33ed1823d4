/*
 * Holds the configured watch folders as an XML-backed collection. Every element made by
 * CreateElement gets the Application the collection was built with. FindByPath looks a folder up
 * by its normalized path, and View defines the grid columns Enabled, Name and FolderPath. StartAll
 * and StopAll each walk the folders in one pass.
 */
using System;
using NETCommon.DataAccessLayer;

namespace renteBex.Core
{
    public class renteBexFolderCollection : XmlDataObjectsEx<renteBexFolder>
    {
        protected override string ElementName
        {
            get { return "folder"; }
        }

        protected override string CollectionName
        {
            get { return "folders"; }
        }

        /// <summary>
        /// Elements made here share the collection's Application.
        /// </summary>
        public override renteBexFolder CreateElement()
        {
            var x = new renteBexFolder();
            x.Application = Application;
            return x;
        }

        public Application Application { get; private set; }
        internal renteBexFolderCollection(Application application)
        {
            Application = application;
        }

        public renteBexFolder FindByPath(string path)
        {
            // Both sides are trimmed, stripped of trailing backslashes and lowercased, so "
            // C:\Data\ " matches a stored "c:\data". The first match is returned, and null means
            // no folder matched.
            path = path.Trim().TrimEnd('\\').ToLower();

            using (var enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var c = enumerator.Current;
                    var fpath = c.FolderPath.Trim().TrimEnd('\\').ToLower();
                    if (fpath == path)
                        return c;
                }
            }
            return null;
        }

        public override XmlDataObjectView View
        {
            get
            {
                return
                    new XmlDataObjectView(new XmlDataObjectViewColumn("Enabled", "", 20, DataPropertyType.Check),
                        new XmlDataObjectViewColumn("Name", Properties.Resources.strFolderName, 150,
                            DataPropertyType.Text)
                        , new XmlDataObjectViewColumn("FolderPath", Properties.Resources.strFolderPath, 150,
                            DataPropertyType.Text)
                    );
            }
        }

        /// <summary>
        /// Disabled folders are skipped here, while StopAll calls Stop on every folder regardless
        /// of Enabled.
        /// </summary>
        public void StartAll()
        {
            using (var enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var f = enumerator.Current;
                    if (!f.Enabled)
                        continue;

                    f.Start();
                }
            }
        }

        public void StopAll()
        {
            using (var enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var f = enumerator.Current;
                    f.Stop();
                }
            }
        }
    }
}
