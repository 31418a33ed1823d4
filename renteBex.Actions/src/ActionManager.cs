using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;


using NETCommon.Shell;


namespace renteBex.Actions
{
	/// <summary>
	/// Manages the actions plugins.
	/// </summary>
	internal class ActionHelper : IDisposable
	{

		public Type Type { get; private set;}
		public Assembly Assembly { get; private set;}
		public IAction Instance {  get; private set; }

		/// <summary>
		/// Name, Guid and Description throw ObjectDisposedException once Dispose has cleared
		/// Instance.
		/// </summary>
		public string Name
		{
			get
			{
				if (Instance == null)
					throw new ObjectDisposedException("ActionHelper");
				return Instance.Name;
			}
		}

		public Guid Guid
		{
			get
			{
				if (Instance == null)
					throw new ObjectDisposedException("ActionHelper");
				return Instance.Guid;
			} 
		}

		public string Description
		{
			get
			{
				if (Instance == null)
					throw new ObjectDisposedException("ActionHelper");
				return Instance.Description;
			}
		}


		public IAction CreateInstance()
		{
			// Each call builds a fresh object, separate from the Instance kept for name lookups.
			return Assembly.CreateInstance(Type.FullName) as IAction;
		}

		public ActionHelper(Assembly assembly, Type type)
		{
			Type = type;
			Assembly = assembly;
			Instance = CreateInstance();
		}

		
		/// <summary>
		/// Exceptions from the plugin's Dispose are swallowed; Instance is cleared regardless.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (Instance != null)
				{
					Instance.Dispose();
				}
			}
			catch
			{
			}
			finally
			{
				Instance = null;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Loads and manages the action plugins.
	/// </summary>
	public class ActionManager : IDisposable
	{
		List<ActionHelper> listOfHelpers = new List<ActionHelper>();

		List<IAction> listOfActions = new List<IAction>();

		/// <summary>
		/// Loads the actions on start.
		/// </summary>
		public ActionManager()
		{
			LoadActions();
		}

		public void Dispose()
		{
			Clear();
		}

		/// <summary>
		/// Closes all actions.
		/// </summary>
		public void Clear()
		{
			foreach (var helper in listOfHelpers)
			{
				helper.Dispose();
			}
			listOfHelpers.Clear();
			listOfActions.Clear();
		}

		/// <summary>
		/// Loads all actions found in the actions directory.
		/// </summary>
		public void LoadActions()
		{
			// Reloading disposes all existing helpers first, so instances handed out earlier must
			// not be used afterwards.
			Clear();
			// Only DLLs in the process folder matching "renteBex.Actions.*.dll" are scanned.
			var files = Directory.GetFiles(Folders.GetCurrentProcessFolder(), "renteBex.Actions.*.dll");
			
			foreach (var f in files)
			{
				// A DLL that fails to load or instantiate is skipped silently, and types already
				// added from it stay registered.
				try
				{
					// loaD Assembly
					var asm = Assembly.LoadFrom(f);
					
					// find types marked with the ActionAttribute attribute.
					foreach (var type in asm.GetExportedTypes())
					{
						foreach (var attr in type.GetCustomAttributes(typeof(ActionAttribute), false))
						{
							// The exact-type check ignores subclasses of ActionAttribute; break
							// avoids adding a type twice.
							if (attr.GetType() == typeof(ActionAttribute))
							{
								ActionHelper helper = new ActionHelper(asm, type);
								listOfHelpers.Add(helper);
								listOfActions.Add(helper.Instance);
								break;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		public IAction[] Actions
		{
			get
			{
				return listOfActions.ToArray();
			}
		}

		ActionHelper FindActionHelper(string name)
		{

			// Case-insensitive match; with duplicate names the first loaded plugin wins.
			var res = listOfHelpers.Find(delegate(ActionHelper helper)
				{
					if (helper.Name.ToLower() == name.ToLower())
						return true;
					else
						return false;
				});
			return res;
		}

		/// <summary>
		/// Returns <c>null</c> if it is not found.
		/// </summary>
		public IAction FindByName(string name)
		{
			var helper = FindActionHelper(name);
			if (helper == null)
				return null;
			else
				return helper.Instance;
		}

		/// <summary>
		/// Searches for an action
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Throws this exception if the action is not found.</exception>
		public IAction this[string name]
		{
			get
			{
				var res = FindByName(name);
				if (res == null)
					throw new ArgumentOutOfRangeException("name");
				else
					return res;
			}
		}

		/// <summary>
		/// Creates a new independent instance of an Action.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public IAction CreateInstanceOf(string name)
		{
			var helper = FindActionHelper(name);
			if (helper == null)
				throw new ArgumentOutOfRangeException("name: " + name);
			return helper.CreateInstance();
		}
	}
	
	
}
