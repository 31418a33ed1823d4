/*
 * Starts and stops the service endpoints in two groups, the regular service and the admin service.
 * Each group has four hosts: a WebServiceHost and a ServiceHost over SSL, plus the same pair over
 * plain HTTP, all with URLs from WSTApp.GetUrl. Each host opens on its own, so one failing
 * endpoint leaves the others running, and the End methods close whatever is open and clear all
 * static references. The validator and authorization manager gate incoming calls by the rights
 * stored for each WCFUser, and both let every call through when authentication is disabled.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceProcess;
using System.ServiceModel.Description;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Activation;
using NETCommon;
using System.IO;
using NETCommon.Shell;

namespace WebService.Core
{
	public class WCFHost
	{
        /// <summary>
        /// Service instances passed to the host constructors. They are created before the hosts
        /// open and cleared by the matching End method.
        /// </summary>
        internal static WSTService CurrentService { get; set; }
        internal static WSTService2 CurrentService2 { get; set; }
        internal static WSTAdmin CurrentAdmin { get; set; }
        internal static WSTAdmin2 CurrentAdmin2 { get; set; }
        internal static WSTAdminHttp CurrentAdminHttp { get; set; }
        internal static WSTAdmin2Http CurrentAdmin2Http { get; set; }
        internal static WSTServiceHttp CurrentServiceHttp { get; set; }
        internal static WSTService2http CurrentService2http { get; set; }

		/// <summary>
		/// A host field stays null when its endpoint failed to open.
		/// </summary>
		private static WebServiceHost host;
		private static ServiceHost host2;
        private static WebServiceHost hostHttp;
        private static ServiceHost host2Http;
		private static WebServiceHost hostAdmin;
		private static ServiceHost hostAdmin2;
        private static WebServiceHost hostAdminHttp;
        private static ServiceHost hostAdmin2Http;

		private static bool ConfigureSSL(string url)
		{
			
			int port = 80;
			int ci = url.LastIndexOf(':');
			if (ci > 0)
			{
				string p = url.Substring(ci + 1);
				ci = p.IndexOfAny(new char[] { '/', '\\' });
				if (ci > 0)
				{
					p = p.Substring(0, ci);
				}
				if (!int.TryParse(p, out port)) return false;
			}
			SSL.Configuration c = new SSL.Configuration() 
			{ 	SSLPort=port, 
				CommonName=App.AppName, 
				AppID=new Guid("{1748FB6A-7CDF-42F9-A01E-261972965AE9}"),
				StoreLocation = "LocalMachine",
				StoreName="Root"
			};
			c.ClearSSL();
			return c.ConfigureSSL();
		}

		/// <summary>
		/// Restarts all four admin endpoints; the service instances are recreated rather than
		/// reused.
		/// </summary>
		public static void ReconfigureAdminHost()
		{
			EndAdminHost();
			StartAdminHost();
		}

		/// <summary>
		/// Each close sits in its own try block, so one failing host does not stop the others. The
		/// finally block clears every admin reference even if closing throws.
		/// </summary>
		public static void EndAdminHost()
		{
			try
			{
				try
				{
					if (hostAdmin != null)
						hostAdmin.Close();
				}
				catch
				{
				}
				try
				{
					if (hostAdmin2 != null)
						hostAdmin2.Close();
				}
				catch
				{
				}
                try
                {
                    if (hostAdminHttp != null)
                        hostAdminHttp.Close();
                }
                catch
                {
                }
                try
                {
                    if (hostAdmin2Http != null)
                        hostAdmin2Http.Close();
                }
                catch
                {
                }

			}
			finally
			{
				CurrentAdmin = null;
				CurrentAdmin2 = null;
				hostAdmin = null;
				hostAdmin2 = null;
                CurrentAdminHttp = null;
                CurrentAdmin2Http = null;
                hostAdminHttp = null;
                hostAdmin2Http = null;
            }
		}
        internal static string GetUrl(bool ssl, bool rest, bool admin)
        {
            return WSTApp.GetUrl(ssl, rest, admin);
        }
		

		/// <summary>
		/// Creates fresh admin instances, then opens the two SSL endpoints after configuring SSL
		/// for each URL's port, and opens the two HTTP endpoints without SSL. A failure in one
		/// endpoint only nulls that host. The outer catch tears everything down, and it is reached
		/// only by errors outside the inner blocks, such as building the URLs.
		/// </summary>
		public static void StartAdminHost()
		{
 			CurrentAdmin = new WSTAdmin();
			CurrentAdmin2 = new WSTAdmin2();
            CurrentAdminHttp = new WSTAdminHttp();
            CurrentAdmin2Http = new WSTAdmin2Http();


			try
			{
                string wcfurl = GetUrl(true, true, true);
                string restsvcurl = GetUrl(true, false, true);

				try
				{
                    if (!ConfigureSSL(wcfurl))
                    {
                        throw new Exception("Failed to configure SSL");
                    }
                
                    hostAdmin = new WebServiceHost(CurrentAdmin, new Uri(wcfurl));
                    hostAdmin.UnknownMessageReceived += host_UnknownMessageReceived;
                    
					hostAdmin.Open();
				}
				catch (Exception e1)
				{
					string err = NETCommon.Utils.GetExceptionMessage(e1);
					hostAdmin = null;
				}

				try
                {
                    if (!ConfigureSSL(restsvcurl))
                    {
                        throw new Exception("Failed to configure SSL");
                    }
					hostAdmin2 = new ServiceHost(CurrentAdmin2, new Uri(restsvcurl));
					hostAdmin2.Open();
				}
				catch (Exception)
				{
					hostAdmin2 = null;
				}

                //================ Admin ================================================================================
                string wcfurlhttp = GetUrl(false, true, true);
                string restsvcurlhttp = GetUrl(false, false, true);

                try
                {
                    hostAdminHttp = new WebServiceHost(CurrentAdminHttp, new Uri(wcfurlhttp));
                    hostAdminHttp.UnknownMessageReceived += host_UnknownMessageReceived;

                    hostAdminHttp.Open();
                }
                catch (Exception)
                {
                    hostAdminHttp = null;
                }

                try
                {
                    hostAdmin2Http = new ServiceHost(CurrentAdmin2Http, new Uri(restsvcurlhttp));
                    hostAdmin2Http.Open();
                }
                catch (Exception)
                {
                    hostAdmin2Http = null;
                }
			}
			catch (Exception)
			{
				CurrentAdmin = null;
				CurrentAdmin2 = null;
                CurrentAdminHttp = null;
                CurrentAdmin2Http = null;

				EndAdminHost();
			}

		}

		/// <summary>
		/// Follows the same sequence as StartAdminHost for the regular service endpoints. The two
		/// SSL endpoints also append either a success marker or the error message to
		/// service_log.log, in the folder returned by Folders.GetCurrentProcessFolder.
		/// </summary>
		public static void StartHost()
		{
			CurrentService = new WSTService();
			CurrentService2 = new WSTService2();
            CurrentServiceHttp = new WSTServiceHttp();
            CurrentService2http = new WSTService2http();


			try
			{
                string wcfurl = GetUrl(true, true, false);
                string restsvcurl = GetUrl(true, false, false);
				try
				{
                    if (!ConfigureSSL(wcfurl))
                    {
                        throw new Exception("Failed to configure SSL");
                    }

					host = new WebServiceHost(CurrentService, new Uri(wcfurl));
					host.UnknownMessageReceived += host_UnknownMessageReceived;

					host.Open();
                    string l1 = Folders.GetCurrentProcessFolder();
                    l1 = Path.Combine(l1, "service_log.log");
                    File.AppendAllText(l1, "RESTOK\r\n");
				}
				catch (Exception e1)
				{
					string err = Utils.GetExceptionMessage(e1);

                    string l1 = Folders.GetCurrentProcessFolder();
                    l1 = Path.Combine(l1, "service_log.log");
                    File.AppendAllText(l1, err + "\r\n");

					host = null;
				}

				try
				{
                    if (!ConfigureSSL(restsvcurl))
                    {
                        throw new Exception("Failed to configure SSL");
                    }

					host2 = new ServiceHost(CurrentService2, new Uri(restsvcurl));
					host2.Open();
                    string l1 = Folders.GetCurrentProcessFolder();
                    l1 = Path.Combine(l1, "service_log.log");
                    File.AppendAllText(l1, "WCFOK\r\n");
				}
				catch (Exception e2)
				{
					host2 = null;
                    string err = Utils.GetExceptionMessage(e2);
                    string l1 = Folders.GetCurrentProcessFolder();
                    l1 = Path.Combine(l1, "service_log.log");
                    File.AppendAllText(l1, err + "\r\n");
				}

                //================ Http Host ================================================================================
                string wcfurlhttp = GetUrl(false, true, false);
                string restsvcurlhttp = GetUrl(false, false, false);

                try
                {
                    hostHttp = new WebServiceHost(CurrentServiceHttp, new Uri(wcfurlhttp));
                    hostHttp.UnknownMessageReceived += host_UnknownMessageReceived;

                    hostHttp.Open();
                }
                catch (Exception)
                {
                    hostHttp = null;
                }

                try
                {
                    host2Http = new ServiceHost(CurrentService2http, new Uri(restsvcurlhttp));
                    host2Http.Open();
                }
                catch (Exception)
                {
                    host2Http = null;
                }

			}
			catch (Exception e)
			{
				// Only an error outside the per-endpoint blocks reaches here; it is written to the
				// event log and every host is closed.
				CurrentService2 = null;
				CurrentService = null;
				EventLog.WriteError(e);
				EndHost();
			}

		}

		/// <summary>
		/// Attached to the REST hosts; messages that match no operation are ignored.
		/// </summary>
		static void host_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
		{
		}

        /// <summary>
        /// True when the service instance exists and at least one of the four regular endpoints
        /// opened; admin endpoints are not considered.
        /// </summary>
        public static bool IsWCFRunning
        {
            get { return CurrentService != null && (host != null || host2 != null || hostHttp != null || host2Http != null); }
        }

		/// <summary>
		/// Same close-then-clear pattern as EndAdminHost, applied to the regular endpoints and
		/// their service instances.
		/// </summary>
		public static void EndHost()
		{
			try
			{
				try
				{
					if (host != null)
						host.Close();
				}
				catch
				{
				}
				try
				{
					if (host2 != null)
						host2.Close();
				}
				catch
				{
				}
                try
                {
                    if (hostHttp != null)
                        hostHttp.Close();
                }
                catch
                {
                }
                try
                {
                    if (host2Http != null)
                        host2Http.Close();
                }
                catch
                {
                }

			}
			finally
			{
				host = null;
				host2 = null;
                hostHttp = null;
                host2Http = null;
				CurrentService = null;
				CurrentService2 = null;
                CurrentServiceHttp = null;
                CurrentService2http = null;
			}
		}
	}

	public class UNPValidator : UserNamePasswordValidator
	{
		public UNPValidator()
		{
		}
		/// <summary>
		/// Accepts any credentials when authentication is disabled. Otherwise the name and password
		/// must match a stored user who holds the Connect right. Every failure, including a
		/// database error inside Auth, surfaces as the same SecurityTokenException message.
		/// </summary>
		public override void Validate(string userName, string password)
		{
			try
			{
                if (WSTApp.IsAuthDisabled()) return;

				WCFUser currUser = WCFUser.Auth(userName, password);
				if (currUser != null && currUser.HasRights(WCFUserRights.Connect))
				{
					return;
				}
				throw new SecurityTokenException();
			}
			catch
			{
				throw new SecurityTokenException("Invalid username or password");
			}
		}
	}

	public class BasicAuthManager : ServiceAuthorizationManager
	{
		public BasicAuthManager()
		{
		}
		public override bool CheckAccess(OperationContext operationContext)
		{
			try
			{
                if (WSTApp.IsAuthDisabled()) return true;

				if (operationContext.ServiceSecurityContext.PrimaryIdentity == null || !operationContext.ServiceSecurityContext.PrimaryIdentity.IsAuthenticated)
				{
					return false;
				}
				string userName = operationContext.ServiceSecurityContext.PrimaryIdentity.Name;
				WCFUser currUser = WCFUser.GetUserByName(userName);
                // The authenticated identity must still exist in the user table, so a user deleted
                // since logging in is rejected.
                if (currUser == null) return false;
				string calledAction = "";
				// SOAP calls carry an Action header; when it is empty, as for REST calls, the
				// target URI is used instead.
				if (string.IsNullOrEmpty(operationContext.IncomingMessageHeaders.Action))
				{
					calledAction = operationContext.IncomingMessageHeaders.To.ToString().ToLower();
				}
				else
				{
					calledAction = operationContext.IncomingMessageHeaders.Action.ToLower();
				}
				int i = calledAction.LastIndexOf('/');
				// When there is no slash, or the only slash is at position 0, the whole string is
				// kept, including any query.
				if (i > 0)
				{
					calledAction = calledAction.Substring(i + 1);
					i = calledAction.IndexOf('?');
					if (i > 0)
					{
						calledAction = calledAction.Substring(0, i);
					}
				}

				if (calledAction.ToLower() == "getalljobs".ToLower() && !currUser.HasRights(WCFUserRights.GetListOfAllJobs)) return false;
				if (calledAction.ToLower() == "getownjobs".ToLower() && !currUser.HasRights(WCFUserRights.GetListOfOwnJobs)) return false;

				if (calledAction.ToLower() == "start".ToLower() && !currUser.HasRights(WCFUserRights.AllowStartStop)) return false;
				if (calledAction.ToLower() == "stop".ToLower() && !currUser.HasRights(WCFUserRights.AllowStartStop)) return false;


				// User management operations require AllowManageUsers.
				if ((
					calledAction.ToLower() == "adduser".ToLower() 
					|| calledAction.ToLower() == "ChangeUserPassword".ToLower() 
					|| calledAction.ToLower() == "DeleteUser".ToLower() 
					|| calledAction.ToLower() == "ModifyUserRights".ToLower() 
					|| calledAction.ToLower() == "GetUsers".ToLower()
					)
					&& !currUser.HasRights(WCFUserRights.AllowManageUsers))
				{
					return false;
				}

				// Every profile operation requires AllowManagerProfiles. DeleteProfile sits
				// outside the inner parentheses, but because the conditions are joined with OR the
				// result is the same.
				if ((calledAction.ToLower() == "DownloadOCRProfile".ToLower()
					|| calledAction.ToLower() == "UploadOCRProfile".ToLower()
					|| calledAction.ToLower() == "DeleteOCRProfile".ToLower()
					|| calledAction.ToLower() == "GetOCRProfiles".ToLower()
					|| calledAction.ToLower() == "UploadProfile".ToLower()
					) 
					|| calledAction.ToLower() == "DeleteProfile".ToLower())
				{
					if (!currUser.HasRights(WCFUserRights.AllowManagerProfiles))
						return false;
				}

                if (calledAction.ToLower() == "DeleteAllJobs".ToLower())
                {
                    if (!currUser.HasRights(WCFUserRights.AllowManageJobs))
                        return false;
                }
				// The base check runs only after every right-specific test has passed.
				return base.CheckAccess(operationContext);
			}
			catch
			{
				return false;
			}
		}
	}
}
