/*
 * Builds a fixed-layout about panel in code, which is then filled through Init and SetLogo. The
 * version comes from the entry assembly. The web link and the Activate button both open the URL
 * text, while the mail link opens a mailto: address built from the shown text. Opening goes
 * through Process.Start, and any failure is swallowed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
	/// <summary>
	/// The about panel: logo, product name and version, web site and support address, and an
	/// Activate button that leads to the web site.
	/// </summary>
	public class CommonAboutControl : UserControl
	{
		private readonly PictureBox picLogo = new PictureBox { Location = new Point(10, 10), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
		private readonly Label lblProduct = new Label { Location = new Point(70, 10), AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
		private readonly Label lblVersion = new Label { Location = new Point(70, 32), AutoSize = true };
		private readonly LinkLabel lnkUrl = new LinkLabel { Location = new Point(70, 60), AutoSize = true };
		private readonly LinkLabel lnkMail = new LinkLabel { Location = new Point(70, 80), AutoSize = true };
		private readonly Button btnActivate = new Button { Location = new Point(70, 105), AutoSize = true, Text = "Activate..." };

		public CommonAboutControl()
		{
			Assembly entry = Assembly.GetEntryAssembly();
			// GetEntryAssembly is null when the control is hosted from unmanaged code, and the
			// label then reads only "Version ".
			lblVersion.Text = "Version " + (entry != null ? entry.GetName().Version.ToString() : "");
			lnkUrl.LinkClicked += (s, e) => Open(lnkUrl.Text);
			lnkMail.LinkClicked += (s, e) => Open("mailto:" + lnkMail.Text);
			btnActivate.Click += (s, e) => Open(lnkUrl.Text);
			Controls.AddRange(new Control[] { picLogo, lblProduct, lblVersion, lnkUrl, lnkMail, btnActivate });
			Size = new Size(350, 140);
		}

		/// <summary>
		/// mailto may start with "mailto:"; only the address is shown.
		/// </summary>
		public void Init(string product, string url, string mailto)
		{
			lblProduct.Text = product;
			lnkUrl.Text = url;
			lnkMail.Text = mailto.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? mailto.Substring(7) : mailto;
		}

		public void SetLogo(Image logo)
		{
			picLogo.Image = logo;
		}

		public void HideActivateButton(bool hide)
		{
			btnActivate.Visible = !hide;
		}

		private static void Open(string target)
		{
			try
			{
				using (Process.Start(target)) { }
			}
			catch { }
		}
	}
}
