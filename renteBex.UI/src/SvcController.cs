using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace renteBex.UI
{
	/// <summary>
	/// Starts, stops and asks the state of the renteBexServer Windows service for the server window.
	/// A service that can't be reached reports Unknown; a failed start or stop is shown to the user.
	/// </summary>
	public class SvcController
	{
		private const string ServiceName = "renteBexServer";
		private Form owner;

		public SvcController(Form owner)
		{
			this.owner = owner;
		}

		public SvcStatus GetStatus()
		{
			try
			{
				using (ServiceController sc = new ServiceController(ServiceName))
				{
					switch (sc.Status)
					{
						case ServiceControllerStatus.Running:
							return SvcStatus.Started;
						case ServiceControllerStatus.Stopped:
							return SvcStatus.Stopped;
						default:
							return SvcStatus.Unknown;
					}
				}
			}
			catch
			{
				return SvcStatus.Unknown;
			}
		}

		public void Start()
		{
			Control(sc => { sc.Start(); sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30)); });
		}

		public void Stop()
		{
			Control(sc => { sc.Stop(); sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30)); });
		}

		private void Control(Action<ServiceController> command)
		{
			try
			{
				using (ServiceController sc = new ServiceController(ServiceName))
				{
					command(sc);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(owner, ex.Message, ServiceName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
