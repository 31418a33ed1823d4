namespace renteBex.Interface.ServiceReference1 {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IiPaperWebService")]
    public interface IiPaperWebService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ImportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ImportSettingsResponse")]
        bool ImportSettings(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ImportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ImportSettingsResponse")]
        System.Threading.Tasks.Task<bool> ImportSettingsAsync(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ExportSettingsResponse")]
        bool ExportSettings(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ExportSettingsResponse")]
        System.Threading.Tasks.Task<bool> ExportSettingsAsync(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsClient", ReplyAction="http://tempuri.org/IiPaperWebService/IsClientResponse")]
        bool IsClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsClient", ReplyAction="http://tempuri.org/IiPaperWebService/IsClientResponse")]
        System.Threading.Tasks.Task<bool> IsClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExitApp", ReplyAction="http://tempuri.org/IiPaperWebService/ExitAppResponse")]
        void ExitApp();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExitApp", ReplyAction="http://tempuri.org/IiPaperWebService/ExitAppResponse")]
        System.Threading.Tasks.Task ExitAppAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumStationeries", ReplyAction="http://tempuri.org/IiPaperWebService/EnumStationeriesResponse")]
        string[] EnumStationeries();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumStationeries", ReplyAction="http://tempuri.org/IiPaperWebService/EnumStationeriesResponse")]
        System.Threading.Tasks.Task<string[]> EnumStationeriesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SelectStationery", ReplyAction="http://tempuri.org/IiPaperWebService/SelectStationeryResponse")]
        bool SelectStationery(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SelectStationery", ReplyAction="http://tempuri.org/IiPaperWebService/SelectStationeryResponse")]
        System.Threading.Tasks.Task<bool> SelectStationeryAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumActions", ReplyAction="http://tempuri.org/IiPaperWebService/EnumActionsResponse")]
        string[] EnumActions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumActions", ReplyAction="http://tempuri.org/IiPaperWebService/EnumActionsResponse")]
        System.Threading.Tasks.Task<string[]> EnumActionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsActionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsActionEnabledResponse")]
        bool IsActionEnabled(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsActionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsActionEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsActionEnabledAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAction", ReplyAction="http://tempuri.org/IiPaperWebService/EnableActionResponse")]
        void EnableAction(string name, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAction", ReplyAction="http://tempuri.org/IiPaperWebService/EnableActionResponse")]
        System.Threading.Tasks.Task EnableActionAsync(string name, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyStringResponse")]
        bool SetActionPropertyString(string action, string name, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyStringResponse")]
        System.Threading.Tasks.Task<bool> SetActionPropertyStringAsync(string action, string name, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyBoolResponse")]
        bool SetActionPropertyBool(string action, string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyBoolResponse")]
        System.Threading.Tasks.Task<bool> SetActionPropertyBoolAsync(string action, string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32Response")]
        bool SetActionPropertyInt32(string action, string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32Response")]
        System.Threading.Tasks.Task<bool> SetActionPropertyInt32Async(string action, string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyStringResponse")]
        string GetActionPropertyString(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyStringResponse")]
        System.Threading.Tasks.Task<string> GetActionPropertyStringAsync(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyBoolResponse")]
        bool GetActionPropertyBool(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyBoolResponse")]
        System.Threading.Tasks.Task<bool> GetActionPropertyBoolAsync(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32Response")]
        int GetActionPropertyInt32(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32Response")]
        System.Threading.Tasks.Task<int> GetActionPropertyInt32Async(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabledResponse")]
        bool IsAskOptionsEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsAskOptionsEnabledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAskOptions", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAskOptionsResponse")]
        void EnableAskOptions(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAskOptions", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAskOptionsResponse")]
        System.Threading.Tasks.Task EnableAskOptionsAsync(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsQueueEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsQueueEnabledResponse")]
        bool IsQueueEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsQueueEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsQueueEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsQueueEnabledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableQueue", ReplyAction="http://tempuri.org/IiPaperWebService/EnableQueueResponse")]
        void EnableQueue(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableQueue", ReplyAction="http://tempuri.org/IiPaperWebService/EnableQueueResponse")]
        System.Threading.Tasks.Task EnableQueueAsync(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessQueue", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessQueueResponse")]
        bool ProcessQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessQueue", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessQueueResponse")]
        System.Threading.Tasks.Task<bool> ProcessQueueAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayed", ReplyAction="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayedResponse")]
        bool IsDropZoneDisplayed();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayed", ReplyAction="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayedResponse")]
        System.Threading.Tasks.Task<bool> IsDropZoneDisplayedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ShowDropZone", ReplyAction="http://tempuri.org/IiPaperWebService/ShowDropZoneResponse")]
        void ShowDropZone(bool show);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ShowDropZone", ReplyAction="http://tempuri.org/IiPaperWebService/ShowDropZoneResponse")]
        System.Threading.Tasks.Task ShowDropZoneAsync(bool show);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessFile", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessFileResponse")]
        bool ProcessFile(string pdfFile, string attachmentFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessFile", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessFileResponse")]
        System.Threading.Tasks.Task<bool> ProcessFileAsync(string pdfFile, string attachmentFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationery", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryResponse")]
        string GetSelectedStationery();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationery", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryResponse")]
        System.Threading.Tasks.Task<string> GetSelectedStationeryAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabledResponse")]
        bool IsAutoStationerySelectionEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsAutoStationerySelectionEnabledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelectionResponse")]
        void EnableAutoStationerySelection(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelectionResponse")]
        System.Threading.Tasks.Task EnableAutoStationerySelectionAsync(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabledResponse")]
        bool IsStartDocumentDetectionEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsStartDocumentDetectionEnabledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetectionResponse")]
        void EnableStartDocumentDetection(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetectionResponse")]
        System.Threading.Tasks.Task EnableStartDocumentDetectionAsync(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPathResponse")]
        string GetSelectedStationeryPath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPathResponse")]
        System.Threading.Tasks.Task<string> GetSelectedStationeryPathAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryPathResponse")]
        string GetStationeryPath(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryPathResponse")]
        System.Threading.Tasks.Task<string> GetStationeryPathAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/LoadActionsFromXML", ReplyAction="http://tempuri.org/IiPaperWebService/LoadActionsFromXMLResponse")]
        bool LoadActionsFromXML(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/LoadActionsFromXML", ReplyAction="http://tempuri.org/IiPaperWebService/LoadActionsFromXMLResponse")]
        System.Threading.Tasks.Task<bool> LoadActionsFromXMLAsync(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionProfiles", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionProfilesResponse")]
        string[] GetActionProfiles();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionProfiles", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionProfilesResponse")]
        System.Threading.Tasks.Task<string[]> GetActionProfilesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/GetCurrentActionProfileResponse")]
        string GetCurrentActionProfile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/GetCurrentActionProfileResponse")]
        System.Threading.Tasks.Task<string> GetCurrentActionProfileAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/SetCurrentActionProfileResponse")]
        void SetCurrentActionProfile(string actionProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/SetCurrentActionProfileResponse")]
        System.Threading.Tasks.Task SetCurrentActionProfileAsync(string actionProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ConfigureStationeryPlugin", ReplyAction="http://tempuri.org/IiPaperWebService/ConfigureStationeryPluginResponse")]
        void ConfigureStationeryPlugin();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ConfigureStationeryPlugin", ReplyAction="http://tempuri.org/IiPaperWebService/ConfigureStationeryPluginResponse")]
        System.Threading.Tasks.Task ConfigureStationeryPluginAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPagesResponse")]
        int GetStationeryRepeatLastPages(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPagesResponse")]
        System.Threading.Tasks.Task<int> GetStationeryRepeatLastPagesAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPagesResponse")]
        void SetStationeryRepeatLastPages(string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPagesResponse")]
        System.Threading.Tasks.Task SetStationeryRepeatLastPagesAsync(string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlayResponse")]
        bool GetStationeryIsOverlay(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlayResponse")]
        System.Threading.Tasks.Task<bool> GetStationeryIsOverlayAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlayResponse")]
        void SetStationeryIsOverlay(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlayResponse")]
        System.Threading.Tasks.Task SetStationeryIsOverlayAsync(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientationResponse" +
            "")]
        bool GetStationeryDoNotApplyDiffOrientation(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientationResponse" +
            "")]
        System.Threading.Tasks.Task<bool> GetStationeryDoNotApplyDiffOrientationAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientationResponse")]
        void SetStationeryDoNotApplyDiffOrientation(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientationResponse")]
        System.Threading.Tasks.Task SetStationeryDoNotApplyDiffOrientationAsync(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRangeResponse")]
        string GetStationerySkipPageRange(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRangeResponse")]
        System.Threading.Tasks.Task<string> GetStationerySkipPageRangeAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRangeResponse")]
        void SetStationerySkipPageRange(string name, string range);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRangeResponse")]
        System.Threading.Tasks.Task SetStationerySkipPageRangeAsync(string name, string range);
    }
}
