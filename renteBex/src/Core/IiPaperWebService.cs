/*
 * Declares the operations a remote caller can invoke on the running program: import and export of
 * settings, exit, the stationeries and their per-stationery options, the actions with their
 * enabled state and typed properties, action profiles, the options prompt, the queue, the drop
 * zone and the processing of a single file. The contract sets no Name or Namespace, so WCF
 * publishes it under the interface's own name in its default namespace, and builds each
 * operation's action from these names.
 */
namespace renteBex.Core
{
    using System.ServiceModel;

    /// <summary>
    /// The client API that renteBexWebService serves over net.tcp; 018's ServiceReference1 proxy is
    /// its client side (same contract name and namespace, so the same actions).
    /// </summary>
    [ServiceContract]
    public interface IiPaperWebService
    {
        /// <summary>
        /// Renaming an operation or a parameter changes the messages the service expects, so the
        /// client proxy must be regenerated to match: an unknown action fails the call, and a
        /// parameter whose name no longer matches arrives with its default value.
        /// </summary>
        [OperationContract]
        bool ImportSettings(string settingsFilePath);

        [OperationContract]
        bool ExportSettings(string settingsFilePath);

        [OperationContract]
        bool IsClient();

        /// <summary>
        /// Void operations here are not marked one-way, so the caller still waits for the service's
        /// reply and receives any fault it raises.
        /// </summary>
        [OperationContract]
        void ExitApp();

        /// <summary>
        /// Arrays cross the wire as serialized copies, so changing an element on the client side
        /// does not change the service's list.
        /// </summary>
        [OperationContract]
        string[] EnumStationeries();

        [OperationContract]
        bool SelectStationery(string name);

        [OperationContract]
        string[] EnumActions();

        [OperationContract]
        bool IsActionEnabled(string name);

        [OperationContract]
        void EnableAction(string name, bool enable);

        /// <summary>
        /// Operation names must be unique within a WCF contract, so each property type gets its own
        /// named Set and Get operation instead of an overload.
        /// </summary>
        [OperationContract]
        bool SetActionPropertyString(string action, string name, string value);

        [OperationContract]
        bool SetActionPropertyBool(string action, string name, bool value);

        [OperationContract]
        bool SetActionPropertyInt32(string action, string name, int value);

        [OperationContract]
        string GetActionPropertyString(string action, string name);

        [OperationContract]
        bool GetActionPropertyBool(string action, string name);

        [OperationContract]
        int GetActionPropertyInt32(string action, string name);

        [OperationContract]
        bool IsAskOptionsEnabled();

        [OperationContract]
        void EnableAskOptions(bool enable);

        [OperationContract]
        bool IsQueueEnabled();

        [OperationContract]
        void EnableQueue(bool enable);

        [OperationContract]
        bool ProcessQueue();

        [OperationContract]
        bool IsDropZoneDisplayed();

        [OperationContract]
        void ShowDropZone(bool show);

        [OperationContract]
        bool ProcessFile(string pdfFile, string attachmentFile);

        [OperationContract]
        string GetSelectedStationery();

        [OperationContract]
        bool IsAutoStationerySelectionEnabled();

        [OperationContract]
        void EnableAutoStationerySelection(bool enable);

        [OperationContract]
        bool IsStartDocumentDetectionEnabled();

        [OperationContract]
        void EnableStartDocumentDetection(bool enable);

        [OperationContract]
        string GetSelectedStationeryPath();

        [OperationContract]
        string GetStationeryPath(string name);

        [OperationContract]
        bool LoadActionsFromXML(string xml);

        [OperationContract]
        string[] GetActionProfiles();

        [OperationContract]
        string GetCurrentActionProfile();

        [OperationContract]
        void SetCurrentActionProfile(string actionProfile);

        [OperationContract]
        void ConfigureStationeryPlugin();

        [OperationContract]
        int GetStationeryRepeatLastPages(string name);

        [OperationContract]
        void SetStationeryRepeatLastPages(string name, int value);

        [OperationContract]
        bool GetStationeryIsOverlay(string name);

        [OperationContract]
        void SetStationeryIsOverlay(string name, bool value);

        [OperationContract]
        bool GetStationeryDoNotApplyDiffOrientation(string name);

        [OperationContract]
        void SetStationeryDoNotApplyDiffOrientation(string name, bool value);

        [OperationContract]
        string GetStationerySkipPageRange(string name);

        [OperationContract]
        void SetStationerySkipPageRange(string name, string range);
    }
}
