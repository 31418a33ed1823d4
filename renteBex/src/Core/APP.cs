/*
 * Holds an ordered list of IAction pipeline steps, runs them one by one against a file, and saves
 * or loads the list as XML, including a batch layout with stationery attributes. CollectionBase
 * change hooks copy every insert, remove and clear into an optional TreeView, so tree node indexes
 * stay in step with list indexes. Run starts the context, runs the ExtractVars steps first, and
 * then loops over every action, raising BeforeRunAction and AfterRunAction around each one.
 * StationeryRefreshTask is a scheduled task that refreshes stationeries, and it can also listen on
 * named system events through background threads. FileQueueItem stores a file path and display
 * name as XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System.Windows.Forms;
using NETCommon.DataAccessLayer;
using renteBex.Actions;

namespace renteBex.Core
{
	/// <summary>
	/// ActionCollection
	/// </summary>
	public class ActionCollection : CollectionBase, IList<IAction> {	
		/// <summary>
		/// Each non-null assignment subscribes to HandleDestroyed, so once the control's handle is
		/// gone the field is reset to null and list changes stop reaching the tree.
		/// </summary>
		internal TreeView TreeView { get {return _treeView;} set {
										_treeView=value; 
										try{if (_treeView!=null){_treeView.HandleDestroyed+=new EventHandler(_treeView_HandleDestroyed);}}catch{}
									} }
		private TreeView _treeView=null;

		public ActionCollection () {	
			TreeView = null;
		}

		/// <summary>
		/// With addActions true, the list is filled with the standard seven-step pipeline; with
		/// false it stays empty.
		/// </summary>
		public ActionCollection (bool addActions) : this () {	
			if(addActions) ResetActions();
		}

		/// <summary>
		/// This constructor does not chain to the parameterless one, so TreeView keeps its field
		/// default of null and the Add calls create no tree nodes.
		/// </summary>
		public ActionCollection (IAction[] actions) {	
			foreach(IAction a in actions){this.Add(a);}		
		}	

		/// <summary>
		/// Runs only the entries whose Name matches ExtractVars, ignoring case, in list order. Any
		/// exception is logged and swallowed so Run can go on. Init and Done are not called here,
		/// unlike the main loop in Run.
		/// </summary>
		public void RunVars(string filePath, ActionContext context, bool[] enabled)
		{
			foreach(IAction a in this)
			{
				if(a == null) continue;
				if(a.Name.ToLower() == "ExtractVars".ToLower()) //run extract vars only
				{
					try
					{
						Log.Information("RunVars");
						a.Run(filePath, context);
						Log.Information("RunVars");
					}
					catch(Exception exp)
					{
						renteBexLogEntry entry = new renteBexLogEntry();
						entry.FilePath = filePath;
						entry.Exception = exp;
						entry.Format = "RunVars general exception";
						Log.Error(entry);
					}            
				}
			}
		}

		/// <summary>
		/// Errors never leave this method. A failing action adds an ActionException to
		/// context.Errors and the loop moves on to the next index.
		/// </summary>
		public void Run(string filePath, ActionContext context, bool[] enabled) {
			renteBexLogEntry logEntry = new renteBexLogEntry();
			logEntry.FilePath = filePath;
			logEntry.Format = "ActionCollection:Run()";
			Log.Information(logEntry);

			// The context is set up for this file before any action runs, including the
			// ExtractVars steps in RunVars.
			context.Init(filePath);

			RunVars(filePath, context, enabled);

			// run actions
			for(int i=0; i<this.Count; i++) {
				IAction a = this[i];
				// A null entry is logged with its index and skipped, and no Before or After event
				// is raised for it.
				if(a == null)
				{
					Log.Error("Action null: {0}",i);
					continue;
				}                

				// start action
				ActionCollectionEventArgs args;
				logEntry = new renteBexLogEntry();
				logEntry.FilePath = filePath;
				logEntry.Format = "Begin action: {0}";
				logEntry.Params = new object[] {a.Name};
				Log.Information(logEntry);
				// BeforeRunAction receives a separate args instance from the one later passed to
				// AfterRunAction, so flags set by a Before handler are not seen here.
				this.OnBeforeRunAction(new ActionCollectionEventArgs(a));

				// create args
				args = new ActionCollectionEventArgs(a);
				// After handlers see Success=false with Skipped=false for a failed action, and
				// Skipped=true for a disabled one.
				args.Skipped = false;
				args.Success = false;

				// run if enabled
				if(enabled!=null && enabled.Length==this.Count) {
					if(enabled[i]) {
						try {
							a.Init();
							a.Run(filePath, context);
							args.Success = true;
							Log.Information("Action success: {0}", a.Name);
						} 
						catch(Exception ex) {
							// The message comes from a resource format string filled with the
							// action name, and the original exception is kept as the inner
							// exception.
							context.Errors.Add(new ActionException(String.Format(renteBex.Core.Properties.Resources.strFmtErrorExecutingAction, a.Name), ex));
							logEntry = new renteBexLogEntry();
							logEntry.Exception = ex;
							logEntry.Format = "Action failed: {0}";
							logEntry.Params = new object[] {a.Name};
							Log.Error(logEntry);
						}
						finally {
							// Done runs whether Init or Run threw or not.
							a.Done();
						}
					} else
						args.Skipped = true;
				} else {	
					// This is the fallback path. The action's own Enabled flag decides, with the
					// same Init, Run and Done sequence as above.
					if(a.Enabled) {
						try {
							a.Init();
							a.Run(filePath, context);
							args.Success = true;
							Log.Information("Action success: {0}", a.Name);
						} 
						catch(Exception ex) {
							context.Errors.Add(new ActionException(String.Format(renteBex.Core.Properties.Resources.strFmtErrorExecutingAction, a.Name), ex));
							logEntry = new renteBexLogEntry();
							logEntry.Exception = ex;
							logEntry.Format = "Action failed: {0}";
							logEntry.Params = new object[] {a.Name};
							Log.Error(logEntry);
						}
						finally {
							a.Done();
						}
					} else
						args.Skipped = true;
				}

				// end action
				this.OnAfterRunAction(args);
				Log.Information("After action: {0}", a.Name);
			}
		}

		/// <summary>
		/// Each Dispose is wrapped on its own, so one failing action does not stop the others being
		/// disposed. Clear then fires OnClearComplete, which empties the tree.
		/// </summary>
		private void DisposeClear() {
			try{
				foreach(IAction a in this) {	
					try{a.Dispose();}catch{}
				}	
			}catch{}
			this.Clear();
		}

		/// <summary>
		/// Clear and Add standard actions
		/// </summary>
		public void ResetActions() {	
			DisposeClear();

			this.Clear();
			// Each step is a new instance created by key from the ActionManager, in this fixed
			// order. Each Add inserts a matching tree node at the same index.
			this.Add(Application.Current.ActionManager.CreateInstanceOf("metadata"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("sign2"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("security"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("saveas"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("email"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("autoprint"));
			this.Add(Application.Current.ActionManager.CreateInstanceOf("run"));

			try{
				// The first node is selected only when the tree's handle exists, and UI exceptions
				// are swallowed.
				if(this.CheckTreeView() && TreeView.Nodes.Count>0) {
					TreeView.SelectedNode = TreeView.Nodes[0];
				}
			}catch{}
		}

		public void ResetServerActions()
		{
			DisposeClear();

			this.Clear();

			// The server pipeline has a single stationery action. It is disabled when no
			// stationeries are loaded.
			IAction t = Application.Current.ActionManager.CreateInstanceOf("stationery");
			this.Add(t);			
			if(Application.Current.Stationeries.Count>0)
			{
				// SetSelectedStationery is called by name through reflection on the concrete type.
				// If that type has no such public instance method, InvokeMember throws
				// MissingMethodException.
				t.GetType().InvokeMember (
					"SetSelectedStationery",
					System.Reflection.BindingFlags.InvokeMethod |
					System.Reflection.BindingFlags.Instance |
					System.Reflection.BindingFlags.Public,
					null, t, new object[] {Application.Current.Stationeries[0]});
			}
			else
				t.Enabled = false;

			try{
				if(this.CheckTreeView() && TreeView.Nodes.Count>0) {
					TreeView.SelectedNode = TreeView.Nodes[0];
				}
			}catch{}
		}

		/// <summary>
		/// Compares names case-insensitively via ToLower and returns the first match in list order,
		/// or null if none matches.
		/// </summary>
		public IAction FindByName(string name) {
			foreach(IAction a in this) {
				if(a.Name.ToLower()==name.ToLower()) return a;
			}
			return null;
		}

		/// <summary>
		/// Returns every case-insensitive match in list order, or an empty array if none match.
		/// </summary>
		public IAction[] GetActionsByName(string name) {
			List<IAction> ret = new List<IAction>();
			foreach(IAction a in this) {
				if(a.Name.ToLower()==name.ToLower()) ret.Add(a);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Asks each registered prototype whether it recognises the element, and the first one to
		/// accept wins. Only that prototype's Name is used afterwards.
		/// </summary>
		private IAction TryReadFind(XmlElement el)
		{
			foreach(IAction a in Application.Current.ActionManager.Actions) {
				if(a.TryReadFromXml(el))
					return a;
			}
			return null;
		}

		/// <summary>
		/// With clear false, the loaded actions are appended after the existing ones. Only direct
		/// child elements named action are considered, and ones no prototype recognises are skipped
		/// without error.
		/// </summary>
		public void ReadFromXml(XmlElement el, bool clear) {
			if(clear) {
				this.Clear();
			}

			foreach(XmlNode node in el.ChildNodes) {
				if(node.Name=="action" && node.NodeType==XmlNodeType.Element) {
					IAction action = TryReadFind((XmlElement)node);
					if(action!=null) {
						// A new instance is created and filled from the element, so the shared
						// prototype in ActionManager is never added or changed.
						IAction newAction = Application.Current.ActionManager.CreateInstanceOf(action.Name);
						newAction.ReadFromXml((XmlElement)node);
                        this.Add(newAction);
					}
				}
			}

			try{
				if(this.CheckTreeView() && TreeView.Nodes.Count>0) {
					TreeView.SelectedNode = TreeView.Nodes[0];
				}
			}catch{}
		}
	
		public void ReadFromXml(XmlElement el) {
			ReadFromXml(el, true);
		}
	
		/// <summary>
		/// A null or empty elementName writes the actions with no wrapper element. Each action
		/// writes its own element (writeElement true).
		/// </summary>
		public void WriteToXml(XmlWriter writer, string elementName) {
			if(!String.IsNullOrEmpty(elementName)) {
				writer.WriteStartElement(elementName);
			}
			foreach(IAction a in this) {
				a.WriteToXml(writer, true);
			}
			if(!String.IsNullOrEmpty(elementName)) {
				writer.WriteEndElement();
			}
		}
	
		/// <summary>
		/// Produces indented XML with no declaration and an action-list root, which FromXml reads
		/// back while replacing the current contents.
		/// </summary>
		public string ToXml() {
			try {
				XmlWriterSettings xws = new XmlWriterSettings();
				xws.Indent = true;
				xws.OmitXmlDeclaration = true;
				xws.ConformanceLevel = ConformanceLevel.Document;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				XmlWriter writer = XmlWriter.Create(sb, xws);

				this.WriteToXml(writer, "action-list");

				writer.Flush();
				writer.Close();

				return sb.ToString();
			}
			catch(Exception ex) {
				throw ex;
			}
		}
	
		public void FromXml(string xml) {
			try {
				XmlDocument xd = new XmlDocument();
				xd.LoadXml(xml);
				this.ReadFromXml(xd.DocumentElement);
			}
			catch(Exception ex) {
				throw ex;
			}
		}
	
		/// <summary>
		/// Same layout as ToXml, but written to a file with an XML declaration.
		/// </summary>
		public void SaveToFile(string xmlFile) {
			try {
				XmlWriterSettings xws = new XmlWriterSettings();
				xws.Indent = true;
				xws.OmitXmlDeclaration = false;
				xws.ConformanceLevel = ConformanceLevel.Document;
				XmlWriter writer = XmlWriter.Create(xmlFile, xws);
			
				this.WriteToXml(writer, "action-list");

				writer.Flush();
				writer.Close();
			}
			catch(Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Writes a batch root carrying stationery-name and stationery-subtype attributes and one
		/// group child that holds the actions. LoadFromFileBatch reads this layout.
		/// </summary>
		public void SaveToFileBatch(string xmlFile, string stationeryName, string subtype) {
			try {
				XmlWriterSettings xws = new XmlWriterSettings();
				xws.Indent = true;
				xws.OmitXmlDeclaration = false;
				xws.ConformanceLevel = ConformanceLevel.Document;
				XmlWriter writer = XmlWriter.Create(xmlFile, xws);

				writer.WriteStartDocument();
				writer.WriteStartElement("batch");
				writer.WriteAttributeString("stationery-name", stationeryName);
				writer.WriteAttributeString("stationery-subtype", subtype);
			
				this.WriteToXml(writer, "group");

				writer.WriteEndElement();
				writer.WriteEndDocument();

				writer.Flush();
				writer.Close();
			}
			catch(Exception ex) {
				throw ex;
			}
		}
	
		public void LoadFromFile(string xmlFile, bool clear) {
			try {
				XmlDocument xd = new XmlDocument();
				xd.Load(xmlFile);
				this.ReadFromXml(xd.DocumentElement, clear);
			}
			catch(Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Both out values default to empty strings when their attributes are missing. A root not
		/// named batch, or one with no group child, raises InvalidDataException.
		/// </summary>
		public void LoadFromFileBatch(string xmlFile, bool clear, out string stationeryName, out string subtype) {
			stationeryName = "";
			subtype = "";
			try {
				XmlDocument xd = new XmlDocument();
				xd.Load(xmlFile);
				if(xd.DocumentElement.Name!="batch")
					throw new System.IO.InvalidDataException();
				if(xd.DocumentElement["group"]==null)
					throw new System.IO.InvalidDataException();

				if(xd.DocumentElement.HasAttribute("stationery-name")) {
					stationeryName = xd.DocumentElement.Attributes["stationery-name"].Value;
				}

				if(xd.DocumentElement.HasAttribute("stationery-subtype")) {
					subtype = xd.DocumentElement.Attributes["stationery-subtype"].Value;
				}

				// The XmlElement indexer returns the first child element named group, so only that
				// group is loaded.
				this.ReadFromXml(xd.DocumentElement["group"], clear);
			}
			catch(Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Returns a snapshot copy in list order, which later changes to the collection do not
		/// affect.
		/// </summary>
		public IAction[] ToArray() {
			IAction[] res = new IAction[this.Count];
			this.CopyTo(res, 0);
			return res;
		}

		private static TC _tc = new TC();
		/// <summary>
		/// Orders ActionNode objects by their action's SortOrder. An object that is not an
		/// ActionNode sorts ahead of one that is.
		/// </summary>
		private class TC:IComparer{
			public int Compare(object x, object y)
			{
				renteBex.Core.UI.ActionNode x1 = x as renteBex.Core.UI.ActionNode;
				renteBex.Core.UI.ActionNode y1 = y as renteBex.Core.UI.ActionNode;
				if(x1==null && y1!=null) return -1;
				if(x1!=null && y1==null) return 1;
				return x1.Action.SortOrder.CompareTo(y1.Action.SortOrder);
			}
		}

		#region IList<IAction>
		/// <summary>
		/// These members go through CollectionBase.List, so every change passes through the
		/// On*Complete hooks below that keep the tree in step.
		/// </summary>
		public int IndexOf(IAction item) {
			return this.List.IndexOf(item);
		}

		public void Insert(int index, IAction item) {
			this.List.Insert(index, item);
		}

		public IAction this[int index] {
			get {
				return this.List[index] as IAction;
			}
			set {
				this.List[index] = value;
			}
		}

		public void Add(IAction item) {
			this.List.Add(item);
		}

		public bool Contains(IAction item) {
			return this.List.Contains(item);
		}

		public void CopyTo(IAction[] array, int arrayIndex) {
			this.List.CopyTo(array, arrayIndex);
		}

		public bool IsReadOnly {
			get { return this.List.IsReadOnly; }
		}
		/// <summary>
		/// Returns false without changing anything when the item is absent. Otherwise it removes
		/// the first occurrence, and its tree node with it.
		/// </summary>
		public bool Remove(IAction item) {
			if(!Contains(item))
				return false;
			this.List.Remove(item);
			return true;
		}

		/// <summary>
		/// This method hides CollectionBase's enumerator, so foreach over this class walks a
		/// snapshot. Adding or removing items during such a loop does not throw, and the loop does
		/// not see those changes.
		/// </summary>
		public IEnumerator<IAction> GetEnumerator() {
            var l=new List<IAction>(ToArray());
            return l.GetEnumerator();
		}
		#endregion

		#region IndexedProperties
		public IAction this[string name] {
			get {
				return FindByName(name);
			}
		}
		#endregion

		public event EventHandler<ActionCollectionEventArgs> BeforeRunAction;

		public event EventHandler<ActionCollectionEventArgs> AfterRunAction;

		/// <summary>
		/// Exceptions from subscribers are swallowed so a handler cannot stop Run.
		/// </summary>
		protected virtual void OnBeforeRunAction(ActionCollectionEventArgs e) {
			try{
				if(this.BeforeRunAction!= null) 
					this.BeforeRunAction(this,e);
			}
			catch{}
		}

		protected virtual void OnAfterRunAction(ActionCollectionEventArgs e) {
			try{
				if(this.AfterRunAction!= null) 
					this.AfterRunAction(this,e);
			}
			catch{}
		}

		protected override void OnClearComplete() {
			base.OnClearComplete ();
			try{
				if(TreeView!=null) TreeView.Nodes.Clear();
			}catch{}
		}

		/// <summary>
		/// The node goes in at the same index as the list item, so tree order mirrors list order.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete (index, value);
			try{
				if(TreeView!=null){
					renteBex.Core.UI.ActionNode node = new renteBex.Core.UI.ActionNode((value as IAction));
					TreeView.Nodes.Insert(index,node);			
				}
			}catch{}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			base.OnSetComplete (index, oldValue, newValue);
		}

		/// <summary>
		/// Removes the node at the list index, which relies on the one-to-one index match kept by
		/// the insert and clear hooks.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete (index, value);
			try{
				if(TreeView!=null) TreeView.Nodes.RemoveAt(index);
			}catch{}
		}
		
		/// <summary>
		/// Reading Control.Handle creates the handle if it does not exist yet. Any exception from
		/// that access counts as no usable tree.
		/// </summary>
		internal bool CheckTreeView() {
			try{
				return TreeView!=null && TreeView.Handle!=IntPtr.Zero;
			}catch{}
			return false;
		}

		private void _treeView_HandleDestroyed(object sender, EventArgs e) { 
			try{
				_treeView = null;
			}catch{}
		}

		/// <summary>
		/// For each Metadata action in list order, scans the actions after it up to the next
		/// Metadata and returns the first one whose ModifyDocument is true. For example, with
		/// [metadata, sign2, metadata, saveas] where only saveas modifies the document, the first
		/// segment yields nothing and saveas is returned. Returns null if no segment has a match.
		/// </summary>
		public IAction FindModifyActionAfterMetadata() {
			System.Collections.Generic.List<IAction> mds = new System.Collections.Generic.List<IAction>();
			foreach(IAction a in this){
				if(a.Name.ToLower()=="Metadata".ToLower()){
					mds.Add(a);
				}
			}

			foreach(IAction mtd in mds){
				int i = this.IndexOf(mtd);
				if(i<0){
				}else{
					for(int j=i+1;j<this.Count;j++){
						if(this[j].Name.ToLower()=="Metadata".ToLower()){
							break;
						}
						if(this[j].ModifyDocument){
							return this[j];
						}
					}
				}
			}			
			return null;
		}
	}

	public class ActionCollectionEventArgs:EventArgs {
		public bool Success {get;set;}
		public bool Skipped {get;set;}
		public IAction Action {get;private set;}
		public ActionCollectionEventArgs(IAction action) : base() {
			Action=action;
		}
	}

	[Serializable()]
	public class StationeryRefreshTask : TaskScheduler.Task {
		[Obsolete]
		const string RegTasksPath = @"SOFTWARE\Northwind Labs\renteBex\renteBex.NET\Tasks";

		internal const string renteBexNET_NotifyRefreshStationery = "renteBexNET_NotifyRefreshStationery";

		internal const string renteBexNET_NotifySuspendCapture = "renteBexNET_NotifySuspendCapture";

		internal const string renteBexNET_NotifyResumeCapture = "renteBexNET_NotifyResumeCapture";

		public Application Application { get; internal set; }

		/// <summary>
		/// events and eventHanders are parallel lists. The wait handle at index i triggers the
		/// handler at index i.
		/// </summary>
		System.Collections.Generic.List<System.Threading.EventWaitHandle> events = new System.Collections.Generic.List<System.Threading.EventWaitHandle>();

		System.Collections.Generic.List<System.EventHandler> eventHanders = new System.Collections.Generic.List<System.EventHandler>();

		public StationeryRefreshTask():base() {
			ExePath = "";
			Repeat = TaskScheduler.RepeatTask.Daily;
			var now = DateTime.Now;
			// By default the task starts today at 12:00:00 local time, repeats daily with interval
			// 1, and has the executable disabled.
			StartDate = new DateTime(now.Year, now.Month, now.Day, 12, 0, 0);
			EnableExe = false;
			Interval = 1;
		}

		protected StationeryRefreshTask(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			ExePath = info.GetString("ExePath");
			EnableExe = info.GetBoolean("EnableExe");
			// Repeat values outside 1..5 fall back to Daily, and an Interval of 0 becomes 1.
			// ReadFromXml applies the same rules, so both load paths end up with a valid schedule.
			if ((int)this.Repeat < 1 || (int)this.Repeat > 5) this.Repeat = TaskScheduler.RepeatTask.Daily;
			if (this.Interval == 0) this.Interval = 1;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// These keys must match the ones the deserialization constructor reads back.
			info.AddValue("ExePath", ExePath);
			info.AddValue("EnableExe", EnableExe);
		}

		public string ToXml()
		{
			var xws = new XmlWriterSettings();
			xws.Indent = true;
			xws.OmitXmlDeclaration = true;
			var sb = new System.Text.StringBuilder();
			var writer = XmlWriter.Create(sb, xws);

			writer.WriteStartElement("stationery-refresh");
			// writeElement is false, so the fields go straight inside the stationery-refresh
			// element written here.
			this.WriteToXml(writer, false);
			writer.WriteEndElement();

			writer.Flush();
			writer.Close();

			return sb.ToString();
		}

		public string ExePath { get; set; }
		public bool EnableExe { get; set; }

		public override void ReadFromXml(System.Xml.XmlElement el)
		{
			base.ReadFromXml(el);
			var rw = new ElementRW(el);
			this.ExePath = rw.GetString("ExePath");
			this.EnableExe = rw.GetBool("EnableExe");
			if ((int)this.Repeat < 1 || (int)this.Repeat > 5 ) this.Repeat = TaskScheduler.RepeatTask.Daily;
			if (this.Interval == 0) this.Interval = 1;
		}

		public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
		{
			using (var rw = new ElementRW(writer, writeElement?"stationery-refresh":"")) {
				// The base fields are written without their own element, alongside ExePath and
				// EnableExe.
				base.WriteToXml(writer, false);
				rw.WriteString("ExePath", ExePath);
				rw.WriteBool("EnableExe", EnableExe);
			}
		}

		/// <summary>
		/// Errors from the refresh and from the notification are swallowed together. The executable
		/// starts only when enabled and the file exists, and its process object is disposed at once
		/// without waiting for it to exit.
		/// </summary>
		public override void Run() {
			if(Application!=null){
				try{
					Application.RefreshStationeries();
					Application.FireAutoRefreshStationery();
				}catch{}
			}
			if(EnableExe && NETCommon.Shell.FileName.SafeFileExists(ExePath)) {
				try{
					using (System.Diagnostics.Process.Start(ExePath)) {
					}
				}catch{}
			}
		}

		/// <summary>
		/// Unlike Run, this swallows only refresh errors, so an exception from
		/// FireAutoRefreshStationery reaches the caller.
		/// </summary>
		internal void RefreshStationeryHandler() {
			if(Application!=null) {
				try{
					Application.RefreshStationeries();
				}catch{}
				Application.FireAutoRefreshStationery();
			}
		}

		internal void InitEvent(string eventName, EventHandler handler) {
			// Creates or opens the system-wide auto-reset event with this name, starting
			// unsignaled. Each signal releases one wait on it.
			var ev = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, eventName);
			this.events.Add(ev);
			this.eventHanders.Add(handler);
			// The index is passed as the thread's start argument, so each thread keeps its own
			// slot even after more events are registered.
			int v = this.events.Count-1;
			var th = new System.Threading.Thread((data) => {
				try{
					int index = (int)data;
					while(true) {								
						try {
							if(events[index].WaitOne()) {
								// The handler receives Application.Current as the sender. An
								// exception from the handler leads to a 100 ms sleep, and then
								// waiting resumes.
								eventHanders[index].Invoke(renteBex.Core.Application.Current, new EventArgs());
							}
						}
						catch(System.Threading.ThreadAbortException) {
							// An abort ends the listener loop, and ResetAbort stops the abort from
							// being raised again.
							System.Threading.Thread.ResetAbort();
							return;
						}
						catch{
							System.Threading.Thread.Sleep(100);
						}
					}
				}catch(System.Threading.ThreadAbortException){
					System.Threading.Thread.ResetAbort();
				}catch{}
			});
			// A background thread does not keep the process alive while it blocks in WaitOne.
			th.IsBackground = true;
			th.Start(v);
			// The caller is held for 100 ms after the listener thread starts.
			System.Threading.Thread.Sleep(100);
		}
	}

	public class MonitoredDropZoneEventArgs : EventArgs {
		public string[] Files {get;private set;}

		public MonitoredDropZoneEventArgs() : base(){
			Files = new string[0];
		}

		public MonitoredDropZoneEventArgs(string[] files) : base(){
			Files = files;
		}
	}

	public class FileQueueItem : XmlDataObject {
		public string FilePath { get; set; }
		public string DisplayName { get; set; }
		System.IO.FileInfo fi = null;
		/// <summary>
		/// The FileInfo is created once on first access and is not rebuilt when FilePath changes
		/// later. DateTime.Now is returned only when building FileInfo or reading the time throws.
		/// </summary>
		public DateTime FileDate { 
			get {
				try {
					if(fi==null) fi = new System.IO.FileInfo(FilePath);
					return fi.LastWriteTime;
				}catch{
					return DateTime.Now;
				}
			} 
		}

		public FileQueueItem() : base() {
			FilePath = "";
			DisplayName = "";
		}

		public override void ReadFromXml(System.Xml.XmlElement el)
		{
			var rw = new ElementRW(el);
			// Environment variables in the stored path are expanded on read, and WriteToXml writes
			// the expanded path back.
			this.FilePath = Environment.ExpandEnvironmentVariables(rw.GetString("FilePath"));
			this.DisplayName = rw.GetString("DisplayName");
		}

		public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
		{
			using (var rw = new ElementRW(writer, writeElement?"FileQueueItem":"")) {
				rw.WriteString("FilePath", FilePath);
				rw.WriteString("DisplayName", DisplayName);
			}
		}
	}
}
