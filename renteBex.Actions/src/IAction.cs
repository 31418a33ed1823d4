using System;
using System.Xml;
using System.Windows.Forms;

namespace renteBex.Actions
{
    /// <summary>
    /// An action is a single step in a more complex job. All actions of the job are
    /// executed in a specific order
    /// </summary>
    public interface IAction:IDisposable
    {
        /// <summary>
        /// The unique identifier of the action
        /// </summary>
        Guid Guid { get; }
        
        /// <summary>
        /// The name of the action. This should be unique among other actions.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A description of the action
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Whether the action is enabled or not
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// modifies document
        /// </summary>
        bool ModifyDocument { get; }

        /// <summary>
        /// Gets the sort order
        /// </summary>
        int SortOrder { get; }
     
        /// <summary>
        /// gets the ui for the reduced mode
        /// </summary>
        Control ReducedUI { get; }

        /// <summary>
        /// gets the ui for full mode
        /// </summary>
        Control FullUI {get;}

        /// <summary>
        /// Called before running each job
        /// </summary>
        void Init();

        /// <summary>
        /// runs the specified action and changes the document
        /// </summary>
        /// <param name="filePath"></param>
        void Run(string filePath, ActionContext context);

        /// <summary>
        /// Called after running each job
        /// </summary>
        void Done();

        /// <summary>
        /// This should set the value of a property. Properties should be named as in the 
        /// relative xml element
        /// </summary>
        /// <param name="name">name of the property. Case sensitive</param>
        /// <param name="value">the value of the property</param>
        void SetProperty(string name, object value);
        /// <summary>
        /// Reads the value of a property by the same name used for SetProperty.
        /// </summary>
        object GetProperty(string name);

        /// <summary>
        /// loads from the xml
        /// </summary>
        /// <param name="el"></param>
        void ReadFromXml(XmlElement el);

        /// <summary>
        /// Writes to xml
        /// </summary>
        void WriteToXml(XmlWriter writer, bool writeElement);

        /// <summary>
        /// Tries to read from xml
        /// </summary>
        /// <param name="el"></param>
        /// <returns>true if element existed and false otherwize</returns>
        bool TryReadFromXml(XmlElement el);

        /// <summary>
        /// Name shown to the user; it can be changed, unlike Name.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Short summary of the current settings of the action.
        /// </summary>
        string RelevantInfo { get; }

        /// <summary>
        /// Options of the action that are turned off.
        /// </summary>
        DisabledOptions DisabledOptions { get; }

        /// <summary>
        /// Turns off the features of the action that are not available on the client.
        /// </summary>
        void DisableClientFeatures();
    }

    /// <summary>
    /// Extends an action with a hook that runs when it is saved.
    /// </summary>
    public interface IAction2 : IAction
    {
        // the action is being saved, deserves a chance to write some properties
        bool NotifySave();
    }





}
