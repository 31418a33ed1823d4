/*
 * Wraps one action definition taken from an XML element, keeping its raw outer XML, its type and
 * its enabled flag, and turns it into a runnable action on demand. CreateAction asks the
 * application's action manager for an instance of the type and has it read the stored XML. Run
 * then initializes, runs and finishes that action against a file, fires the batch processor's
 * action event with the outcome, and adds any failure to the context's error list instead of
 * passing it up. The one-argument Run builds a batch context holding the application's
 * stationeries and delegates to the two-argument form.
 */
using System;
using System.Xml;
using renteBex.Actions;
using renteBex.Core.Properties;

namespace renteBex.Core
{
    public class BatchAction
    {
        public string Type { get; private set; }

        public bool Enabled { get; private set; }

        public string Definition { get; private set; }

        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(Type) && !string.IsNullOrEmpty(Definition); }
        }

        /// <summary>
        /// A missing "type" child leaves Type as "", which makes IsValid false. A missing "enabled"
        /// child throws a NullReferenceException that is caught here, so Enabled is false then, and
        /// also when the text is anything other than "true" in any letter case.
        /// </summary>
        internal BatchAction(XmlElement el)
        {
            Definition = el.OuterXml;
            Type = el["type"] != null ? el["type"].InnerText : "";
            try
            {
                Enabled = el["enabled"].InnerText.ToLower() == "true";
            }
            catch
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// Returns null both for an invalid definition and when reading the XML fails. If the
        /// manager returns null, the ReadFromXml call throws inside the try and also yields null.
        /// Run treats null as an initialization error.
        /// </summary>
        public IAction CreateAction()
        {
            if (!IsValid) return null;
            else
            {
                IAction action = Application.Current.ActionManager.CreateInstanceOf(Type);
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Definition);
                    action.ReadFromXml(doc.DocumentElement);
                    return action;
                }
                catch
                {
                    return null;
                }
            }
        }

        public void Run(string filePath, ActionContext context)
        {
            renteBexLogEntry entry = new renteBexLogEntry() { FilePath = filePath };
            entry.Format = "BatchAction:Run";
            Log.Information(entry);

            bool success = false;
            string actionName = "";
            try
            {
                // This exception is caught by the ActionException handler below, so an invalid
                // definition ends up in context.Errors.
                if (!IsValid) throw new ActionException(string.Format(Resources.strFmtInvalidAction, Type));
                using (IAction action = CreateAction())
                {
                    if (action == null) throw new ActionException(string.Format(Resources.strFmtInitActionFailed, Type));
                    actionName = action.Name;
                    bool skipped = !action.Enabled;
                    try
                    {
                        try
                        {
                            if (!skipped)
                            {
                                action.Init();
                                context.ActionDefinition = Definition;
                                // For "saveas" the after-last-modify callback runs before the
                                // action itself. The success value it returns is replaced by the
                                // check that follows action.Run.
                                if (Type == "saveas")
                                {
                                    success = context.CallAfterLastModify(filePath);
                                }
                                action.Run(filePath, context);
                                // When the context names this batch action as the last modifying
                                // one, success comes from CallAfterLastModify; otherwise a
                                // completed run counts as success.
                                if (context.LastModifyAction == this)
                                {
                                    success = context.CallAfterLastModify(filePath);
                                }
                                else success = true;
                            }
                            else success = true;
                        }
                        catch
                        {
                            // Marks failure so the finally block reports it, then rethrows to the
                            // outer handlers.
                            success = false;
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs even when Init or Run throws, so Done is always paired with a
                        // created action and ActionDefinition is cleared before the next action.
                        action.Done();
                        context.ActionDefinition = "";
                        Application.Current.BatchProcessor.FireBatchProcessorActionEvent(action, success, skipped);
                    }
                }
                Log.Information("End BatchAction:Run");
            }
            catch (ActionException ae)
            {
                renteBexLogEntry e = new renteBexLogEntry() { Exception = ae };
                e.Format = "BatchAction:Run general error";
                Log.Error(e);
                // actionName is still "" when the failure happened before the action was created.
                ae.ActionName = actionName;
                context.Errors.Add(ae);
            }
            catch (Exception er)
            {
                renteBexLogEntry e = new renteBexLogEntry() { Exception = er };
                e.Format = "BatchAction:Run general error";
                Log.Error(e);
                context.Errors.Add(new ActionException(string.Format(Resources.strFmtErrorExecutingAction, Type), er));
                // Tags the wrapper just added, which is the last entry in the list.
                context.Errors[context.Errors.Count - 1].ActionName = actionName;
            }
        }

        public void Run(string filePath)
        {
            ActionContext context = new ActionContext();
            context.IsBatch = true;
            context.Stationeries = Application.Current.Stationeries;
            Run(filePath, context);
        }
    }
}
