namespace renteBex.Interface.ServiceReference1 {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IiPaperWebServiceClient : System.ServiceModel.ClientBase<IiPaperWebService>, IiPaperWebService {
        
        public IiPaperWebServiceClient() {
        }
        public IiPaperWebServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        public IiPaperWebServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public IiPaperWebServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public IiPaperWebServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public bool ImportSettings(string settingsFilePath) {
            return base.Channel.ImportSettings(settingsFilePath);
        }
        public System.Threading.Tasks.Task<bool> ImportSettingsAsync(string settingsFilePath) {
            return base.Channel.ImportSettingsAsync(settingsFilePath);
        }
        
        public bool ExportSettings(string settingsFilePath) {
            return base.Channel.ExportSettings(settingsFilePath);
        }
        public System.Threading.Tasks.Task<bool> ExportSettingsAsync(string settingsFilePath) {
            return base.Channel.ExportSettingsAsync(settingsFilePath);
        }
        
        public bool IsClient() {
            return base.Channel.IsClient();
        }
        public System.Threading.Tasks.Task<bool> IsClientAsync() {
            return base.Channel.IsClientAsync();
        }
        
        public void ExitApp() {
            base.Channel.ExitApp();
        }
        public System.Threading.Tasks.Task ExitAppAsync() {
            return base.Channel.ExitAppAsync();
        }
        
        public string[] EnumStationeries() {
            return base.Channel.EnumStationeries();
        }
        public System.Threading.Tasks.Task<string[]> EnumStationeriesAsync() {
            return base.Channel.EnumStationeriesAsync();
        }
        
        public bool SelectStationery(string name) {
            return base.Channel.SelectStationery(name);
        }
        public System.Threading.Tasks.Task<bool> SelectStationeryAsync(string name) {
            return base.Channel.SelectStationeryAsync(name);
        }
        
        public string[] EnumActions() {
            return base.Channel.EnumActions();
        }
        public System.Threading.Tasks.Task<string[]> EnumActionsAsync() {
            return base.Channel.EnumActionsAsync();
        }
        
        public bool IsActionEnabled(string name) {
            return base.Channel.IsActionEnabled(name);
        }
        public System.Threading.Tasks.Task<bool> IsActionEnabledAsync(string name) {
            return base.Channel.IsActionEnabledAsync(name);
        }
        
        public void EnableAction(string name, bool enable) {
            base.Channel.EnableAction(name, enable);
        }
        public System.Threading.Tasks.Task EnableActionAsync(string name, bool enable) {
            return base.Channel.EnableActionAsync(name, enable);
        }
        
        public bool SetActionPropertyString(string action, string name, string value) {
            return base.Channel.SetActionPropertyString(action, name, value);
        }
        public System.Threading.Tasks.Task<bool> SetActionPropertyStringAsync(string action, string name, string value) {
            return base.Channel.SetActionPropertyStringAsync(action, name, value);
        }
        
        public bool SetActionPropertyBool(string action, string name, bool value) {
            return base.Channel.SetActionPropertyBool(action, name, value);
        }
        public System.Threading.Tasks.Task<bool> SetActionPropertyBoolAsync(string action, string name, bool value) {
            return base.Channel.SetActionPropertyBoolAsync(action, name, value);
        }
        
        public bool SetActionPropertyInt32(string action, string name, int value) {
            return base.Channel.SetActionPropertyInt32(action, name, value);
        }
        public System.Threading.Tasks.Task<bool> SetActionPropertyInt32Async(string action, string name, int value) {
            return base.Channel.SetActionPropertyInt32Async(action, name, value);
        }
        
        public string GetActionPropertyString(string action, string name) {
            return base.Channel.GetActionPropertyString(action, name);
        }
        public System.Threading.Tasks.Task<string> GetActionPropertyStringAsync(string action, string name) {
            return base.Channel.GetActionPropertyStringAsync(action, name);
        }
        
        public bool GetActionPropertyBool(string action, string name) {
            return base.Channel.GetActionPropertyBool(action, name);
        }
        public System.Threading.Tasks.Task<bool> GetActionPropertyBoolAsync(string action, string name) {
            return base.Channel.GetActionPropertyBoolAsync(action, name);
        }
        
        public int GetActionPropertyInt32(string action, string name) {
            return base.Channel.GetActionPropertyInt32(action, name);
        }
        public System.Threading.Tasks.Task<int> GetActionPropertyInt32Async(string action, string name) {
            return base.Channel.GetActionPropertyInt32Async(action, name);
        }

        public bool IsAskOptionsEnabled() {
            return base.Channel.IsAskOptionsEnabled();
        }
        public System.Threading.Tasks.Task<bool> IsAskOptionsEnabledAsync() {
            return base.Channel.IsAskOptionsEnabledAsync();
        }

        public void EnableAskOptions(bool enable) {
            base.Channel.EnableAskOptions(enable);
        }
        public System.Threading.Tasks.Task EnableAskOptionsAsync(bool enable) {
            return base.Channel.EnableAskOptionsAsync(enable);
        }

        public bool IsQueueEnabled() {
            return base.Channel.IsQueueEnabled();
        }
        public System.Threading.Tasks.Task<bool> IsQueueEnabledAsync() {
            return base.Channel.IsQueueEnabledAsync();
        }

        public void EnableQueue(bool enable) {
            base.Channel.EnableQueue(enable);
        }
        public System.Threading.Tasks.Task EnableQueueAsync(bool enable) {
            return base.Channel.EnableQueueAsync(enable);
        }

        public bool ProcessQueue() {
            return base.Channel.ProcessQueue();
        }
        public System.Threading.Tasks.Task<bool> ProcessQueueAsync() {
            return base.Channel.ProcessQueueAsync();
        }

        public bool IsDropZoneDisplayed() {
            return base.Channel.IsDropZoneDisplayed();
        }
        public System.Threading.Tasks.Task<bool> IsDropZoneDisplayedAsync() {
            return base.Channel.IsDropZoneDisplayedAsync();
        }

        public void ShowDropZone(bool show) {
            base.Channel.ShowDropZone(show);
        }
        public System.Threading.Tasks.Task ShowDropZoneAsync(bool show) {
            return base.Channel.ShowDropZoneAsync(show);
        }

        public bool ProcessFile(string pdfFile, string attachmentFile) {
            return base.Channel.ProcessFile(pdfFile, attachmentFile);
        }
        public System.Threading.Tasks.Task<bool> ProcessFileAsync(string pdfFile, string attachmentFile) {
            return base.Channel.ProcessFileAsync(pdfFile, attachmentFile);
        }
        
        public string GetSelectedStationery() {
            return base.Channel.GetSelectedStationery();
        }
        public System.Threading.Tasks.Task<string> GetSelectedStationeryAsync() {
            return base.Channel.GetSelectedStationeryAsync();
        }
        
        public bool IsAutoStationerySelectionEnabled() {
            return base.Channel.IsAutoStationerySelectionEnabled();
        }
        public System.Threading.Tasks.Task<bool> IsAutoStationerySelectionEnabledAsync() {
            return base.Channel.IsAutoStationerySelectionEnabledAsync();
        }
        
        public void EnableAutoStationerySelection(bool enable) {
            base.Channel.EnableAutoStationerySelection(enable);
        }
        public System.Threading.Tasks.Task EnableAutoStationerySelectionAsync(bool enable) {
            return base.Channel.EnableAutoStationerySelectionAsync(enable);
        }
        
        public bool IsStartDocumentDetectionEnabled() {
            return base.Channel.IsStartDocumentDetectionEnabled();
        }
        public System.Threading.Tasks.Task<bool> IsStartDocumentDetectionEnabledAsync() {
            return base.Channel.IsStartDocumentDetectionEnabledAsync();
        }
        
        public void EnableStartDocumentDetection(bool enable) {
            base.Channel.EnableStartDocumentDetection(enable);
        }
        public System.Threading.Tasks.Task EnableStartDocumentDetectionAsync(bool enable) {
            return base.Channel.EnableStartDocumentDetectionAsync(enable);
        }
        
        public string GetSelectedStationeryPath() {
            return base.Channel.GetSelectedStationeryPath();
        }
        public System.Threading.Tasks.Task<string> GetSelectedStationeryPathAsync() {
            return base.Channel.GetSelectedStationeryPathAsync();
        }
        
        public string GetStationeryPath(string name) {
            return base.Channel.GetStationeryPath(name);
        }
        public System.Threading.Tasks.Task<string> GetStationeryPathAsync(string name) {
            return base.Channel.GetStationeryPathAsync(name);
        }
        
        public bool LoadActionsFromXML(string xml) {
            return base.Channel.LoadActionsFromXML(xml);
        }
        public System.Threading.Tasks.Task<bool> LoadActionsFromXMLAsync(string xml) {
            return base.Channel.LoadActionsFromXMLAsync(xml);
        }
        
        public string[] GetActionProfiles() {
            return base.Channel.GetActionProfiles();
        }
        public System.Threading.Tasks.Task<string[]> GetActionProfilesAsync() {
            return base.Channel.GetActionProfilesAsync();
        }
        
        public string GetCurrentActionProfile() {
            return base.Channel.GetCurrentActionProfile();
        }
        public System.Threading.Tasks.Task<string> GetCurrentActionProfileAsync() {
            return base.Channel.GetCurrentActionProfileAsync();
        }
        
        public void SetCurrentActionProfile(string actionProfile) {
            base.Channel.SetCurrentActionProfile(actionProfile);
        }
        public System.Threading.Tasks.Task SetCurrentActionProfileAsync(string actionProfile) {
            return base.Channel.SetCurrentActionProfileAsync(actionProfile);
        }

        public void ConfigureStationeryPlugin() {
            base.Channel.ConfigureStationeryPlugin();
        }
        public System.Threading.Tasks.Task ConfigureStationeryPluginAsync() {
            return base.Channel.ConfigureStationeryPluginAsync();
        }
  
        public int GetStationeryRepeatLastPages(string name)
        {
            return base.Channel.GetStationeryRepeatLastPages( name);
        }
        public System.Threading.Tasks.Task<int> GetStationeryRepeatLastPagesAsync(string name)
        {
            return base.Channel.GetStationeryRepeatLastPagesAsync(name);
        }
        
        public void SetStationeryRepeatLastPages(string name, int value)
        {
            base.Channel.SetStationeryRepeatLastPages(name, value);
        }

        public System.Threading.Tasks.Task SetStationeryRepeatLastPagesAsync(string name, int value)
        {
            return base.Channel.SetStationeryRepeatLastPagesAsync(name, value);
        }

        public bool GetStationeryIsOverlay(string name)
        {
            return base.Channel.GetStationeryIsOverlay(name);
        }
        public System.Threading.Tasks.Task<bool> GetStationeryIsOverlayAsync(string name)
        {
            return base.Channel.GetStationeryIsOverlayAsync(name);
        }
        
        public void SetStationeryIsOverlay(string name, bool value)
        {
            base.Channel.SetStationeryIsOverlay(name, value);
        }

        public System.Threading.Tasks.Task SetStationeryIsOverlayAsync(string name, bool value)
        {
            return base.Channel.SetStationeryIsOverlayAsync(name, value);
        }

        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            return base.Channel.GetStationeryDoNotApplyDiffOrientation(name);
        }
        public System.Threading.Tasks.Task<bool> GetStationeryDoNotApplyDiffOrientationAsync(string name)
        {
            return base.Channel.GetStationeryDoNotApplyDiffOrientationAsync(name);
        }
        
        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            base.Channel.SetStationeryDoNotApplyDiffOrientation(name, value);
        }

        public System.Threading.Tasks.Task SetStationeryDoNotApplyDiffOrientationAsync(string name, bool value)
        {
            return base.Channel.SetStationeryDoNotApplyDiffOrientationAsync(name, value);
        }

        public string GetStationerySkipPageRange(string name)
        {
            return base.Channel.GetStationerySkipPageRange(name);
        }
        public System.Threading.Tasks.Task<string> GetStationerySkipPageRangeAsync(string name)
        {
            return base.Channel.GetStationerySkipPageRangeAsync(name);
        }
        
        public void SetStationerySkipPageRange(string name, string range)
        {
            base.Channel.SetStationerySkipPageRange(name, range);
        }
        public System.Threading.Tasks.Task SetStationerySkipPageRangeAsync(string name, string range)
        {
            return base.Channel.SetStationerySkipPageRangeAsync(name, range);
        }
    }
}
