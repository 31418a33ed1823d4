using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NETCommon
{
	public class CustomVariablesEventArgs : EventArgs
	{
		public string[] Variables { get; set; }
	}

	public class VariableExtensionEventArgs : EventArgs
	{
		/// <summary>
		/// The text to insert, the variable name between two separators; it can be changed.
		/// </summary>
		public string Value { get; set; }
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Lets a button offer a menu of variables; the chosen one is inserted into the text box at
	/// the caret as SEP NAME SEP (e.g. %DATE%).
	/// </summary>
	public class VariableExtension : Component
	{
		private Button button;

		public VariableExtension()
		{
			Variables = new string[0];
			VariableSeparator = '%';
		}

		public VariableExtension(IContainer container) : this()
		{
			container.Add(this);
		}

		public event EventHandler<VariableExtensionEventArgs> VariableSelected;
		public event EventHandler<CustomVariablesEventArgs> AddingCustomVariables;

		public TextBox TextBox { get; set; }
		public string[] Variables { get; set; }
		public char VariableSeparator { get; set; }

		public Button Button
		{
			get { return button; }
			set
			{
				if (button != null) button.Click -= button_Click;
				button = value;
				if (button != null) button.Click += button_Click;
			}
		}

		private void button_Click(object sender, EventArgs e)
		{
			List<string> names = new List<string>(Variables ?? new string[0]);
			if (AddingCustomVariables != null)
			{
				CustomVariablesEventArgs args = new CustomVariablesEventArgs();
				AddingCustomVariables(this, args);
				if (args.Variables != null)
					foreach (string v in args.Variables)
						if (!names.Contains(v)) names.Add(v);
			}

			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (string name in names)
			{
				string n = name;
				menu.Items.Add(n, null, (s, a) => Insert(n));
			}
			menu.Show(button, 0, button.Height);
		}

		private void Insert(string name)
		{
			VariableExtensionEventArgs args = new VariableExtensionEventArgs { Value = VariableSeparator + name + VariableSeparator };
			if (VariableSelected != null) VariableSelected(this, args);
			if (args.Cancel || TextBox == null) return;
			TextBox.SelectedText = args.Value;
			TextBox.Focus();
		}
	}
}
