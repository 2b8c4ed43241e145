/*
 * Controls the local ImapiService Windows service through ServiceController. Start and stop each
 * make up to three attempts, one second apart, and count a pending state as success. Errors from
 * Refresh, Start and Stop are written to the console. Any other failure makes the method return
 * false.
 */
using System;
using System.ServiceProcess; 
using System.Threading;

namespace obrorio
{
	/// <summary>
	/// Summary description for IMAPI.
	/// </summary>
	public class IMAPI
	{
		public static bool StartIMAPI()
		{
			try
			{
				// A new controller is built on each call, so no state is kept between calls.
				ServiceController ms_ctl_IMAPI = new ServiceController();
				ms_ctl_IMAPI.MachineName = System.Environment.MachineName;
				ms_ctl_IMAPI.ServiceName = "ImapiService" ;
			
				try { ms_ctl_IMAPI.Refresh();} catch(Exception e) 
				{Console.WriteLine("R {0}", e.Message);};

				// Example: for a Stopped service, Start is tried after 1, 2 and 3 seconds. The
				// loop ends early once the status is Running or StartPending, and a running
				// service skips it entirely.
				for (int i = 0; (ms_ctl_IMAPI.Status != ServiceControllerStatus.Running) && 
					(ms_ctl_IMAPI.Status != ServiceControllerStatus.StartPending) && (i < 3); i++)
				{
					Thread.Sleep(1000);
					try { ms_ctl_IMAPI.Start(); } catch(Exception e) 
					{Console.WriteLine("1 {0}", e.Message);};
					try { ms_ctl_IMAPI.Refresh();} catch(Exception e) 
					{Console.WriteLine("R {0}", e.Message);};
				}

				// StartPending counts as success, so true can be returned before the service is
				// fully running.
				if ((ms_ctl_IMAPI.Status != ServiceControllerStatus.Running) && 
					(ms_ctl_IMAPI.Status != ServiceControllerStatus.StartPending))
					return false;
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static bool StopIMAPI()
		{
			try
			{
				ServiceController ms_ctl_IMAPI = new ServiceController();
				ms_ctl_IMAPI.MachineName = System.Environment.MachineName;
				ms_ctl_IMAPI.ServiceName = "ImapiService";
			
				try { ms_ctl_IMAPI.Refresh();} catch(Exception e) 
				{Console.WriteLine("R {0}", e.Message);};

				for (int i = 0; (ms_ctl_IMAPI.Status != ServiceControllerStatus.Stopped) && 
					(ms_ctl_IMAPI.Status != ServiceControllerStatus.StopPending) && (i < 3); i++)
				{
					Thread.Sleep(1000);
					try { ms_ctl_IMAPI.Stop(); } catch(Exception e) 
					{Console.WriteLine("2 {0}", e.Message);};
					try { ms_ctl_IMAPI.Refresh();} catch(Exception e) 
					{Console.WriteLine("R {0}", e.Message);};
				}

				if ((ms_ctl_IMAPI.Status != ServiceControllerStatus.Stopped) && 
					(ms_ctl_IMAPI.Status != ServiceControllerStatus.StopPending))
					return false;
			}
			catch
			{
				return false;
			}

			return true;
		}

		public static bool RestartIMAPI()
		{
			// Start runs even when stop failed. The result is true only when both succeed.
			bool StopSucceded = StopIMAPI();
			bool StartSucceded = StartIMAPI();

			if (!StopSucceded)
				return false;

			return StartSucceded;
		}

		public static bool IsStarted()
		{
			ServiceController ms_ctl_IMAPI = new ServiceController();
			ms_ctl_IMAPI.MachineName = System.Environment.MachineName;
			ms_ctl_IMAPI.ServiceName = "ImapiService";

			try { ms_ctl_IMAPI.Refresh();} catch(Exception e) 
			{Console.WriteLine("IS {0}", e.Message);};

			//Stare = Running
            return ms_ctl_IMAPI.Status == ServiceControllerStatus.Running;
		}
	}
}
