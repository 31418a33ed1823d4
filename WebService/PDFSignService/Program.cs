using System;
using System.Threading;
using WebService.Core;

namespace PDFSignService
{
	/// <summary>
	/// The service's program: it starts WebService.Core as WSTApp's methods lay it out, serves
	/// until Ctrl+C, then stops the processing and the hosts and saves the settings.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			// Init loads the settings that App.DoError reports through.
			WSTApp.Init();
			if (!WSTApp.CanStart())
			{
				App.DoError();
				Console.Error.WriteLine(App.AppName + ": the licence check refused the start.");
				return 1;
			}

			WSTApp.ProEvent += OnProEvent;
			WSTApp.StartHosts();
			WSTApp.StartAdminHosts();

			using (ManualResetEvent stop = new ManualResetEvent(false))
			{
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				Console.WriteLine(App.AppName + " is running. Press Ctrl+C to stop it.");
				stop.WaitOne();
			}

			WSTApp.StopProcessing();
			WCFHost.EndHost();
			WCFHost.EndAdminHost();
			App.SaveSettings();
			return 0;
		}

		/// <summary>
		/// The admin service's IsStarted, Start and Stop come here.
		/// </summary>
		static void OnProEvent(object sender, WSTEvent e)
		{
			switch (e.Type)
			{
				case WSTEventType.Status:
					e.Result = WCFHost.IsWCFRunning;
					break;
				case WSTEventType.Start:
					if (!WCFHost.IsWCFRunning) WSTApp.StartHosts();
					e.Result = WCFHost.IsWCFRunning;
					break;
				case WSTEventType.Stop:
					WSTApp.StopProcessing();
					WCFHost.EndHost();
					break;
			}
		}
	}
}
