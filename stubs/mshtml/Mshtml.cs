// Stand-in for the COM interop interfaces of Internet Explorer's MSHTML engine (the mshtml
// namespace) that the HTML editor (006) calls. There is no browser engine here: these are plain
// interfaces with only the members called, and nothing in this build implements them, so a cast of
// a WebBrowser's DomDocument to them gives null and the editor's DOM paths are skipped.
using System.Collections;

namespace mshtml
{
    /// <summary>
    /// Unlike the interfaces of the mshtml interop assembly, none of these carries a ComImport or
    /// Guid attribute.
    /// </summary>
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        IHTMLSelectionObject selection { get; }
        string charset { get; set; }
        string designMode { get; set; }
        void write(params object[] psarray);
        void close();
    }

    public interface IHTMLSelectionObject
    {
        string type { get; }
        object createRange();
        void empty();
    }

    public interface IHTMLControlRange
    {
        int length { get; }
        IHTMLElement item(int index);
    }

    public interface IHTMLChangeSink
    {
        void Notify();
    }

    public interface IMarkupContainer2
    {
        void RegisterForDirtyRange(IHTMLChangeSink pChangeSink, out uint pdwCookie);
    }

    public interface IHTMLElement
    {
        string tagName { get; }
        string outerHTML { get; set; }
        string innerHTML { get; set; }
        string innerText { get; set; }
        string className { get; set; }
        string id { get; set; }
        string title { get; set; }
        object onclick { get; set; }
        IHTMLStyle style { get; }
        IHTMLElement parentElement { get; }
        object getAttribute(string strAttributeName, int lFlags = 0);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
        bool removeAttribute(string strAttributeName, int lFlags = 1);
    }

    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }

    public interface IHTMLStyle
    {
        string cssText { get; set; }
        string borderWidth { get; set; }
        string borderColor { get; set; }
        string borderStyle { get; set; }
        object backgroundColor { get; set; }
        object width { get; set; }
        object height { get; set; }
        string padding { get; set; }
        string textAlign { get; set; }
        object verticalAlign { get; set; }
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
        object item(object name = null, object index = null);
    }

    public interface IHTMLTable
    {
        IHTMLElementCollection rows { get; }
        IHTMLElementCollection tBodies { get; }
        IHTMLTableSection tHead { get; }
        IHTMLTableCaption caption { get; }
        object border { get; set; }
        object cellPadding { get; set; }
        object cellSpacing { get; set; }
        string background { get; set; }
        object insertRow(int index = -1);
        void deleteRow(int index = -1);
        IHTMLTableCaption createCaption();
        void deleteCaption();
    }

    public interface IHTMLTable3
    {
        string summary { get; set; }
    }

    public interface IHTMLTableCaption
    {
    }

    public interface IHTMLTableSection
    {
        IHTMLElementCollection rows { get; }
    }

    public interface IHTMLTableRow
    {
        IHTMLElementCollection cells { get; }
        int rowIndex { get; }
        object insertCell(int index = -1);
        void deleteCell(int index = -1);
    }

    public interface IHTMLTableCell
    {
        int colSpan { get; set; }
        int rowSpan { get; set; }
        int cellIndex { get; }
        bool noWrap { get; set; }
    }

    public interface IHTMLDOMNode
    {
        object attributes { get; }
    }

    public interface IHTMLAttributeCollection : IEnumerable
    {
    }

    public interface IHTMLDOMAttribute
    {
        string nodeName { get; }
        object nodeValue { get; set; }
        bool specified { get; }
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
        IHTMLElement parentElement();
        IHTMLTxtRange duplicate();
        void collapse(bool Start = true);
        int moveStart(string Unit, int Count = 1);
        bool findText(string String, int count = 1073741823, int Flags = 0);
        void select();
        void scrollIntoView(bool fStart = true);
        void pasteHTML(string html);
    }
}
