using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
	/// <summary>
	/// The tab control the settings pages use.
	/// </summary>
	public class CustomTabControl : TabControl
	{
	}
}
