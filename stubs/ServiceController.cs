// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController), a host that
// Mono does not provide. It keeps the state of each named service in this process: Stopped until
// Start(), then Running.
using System.Collections;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4
	}

	public class ServiceController
	{
		private static Hashtable s_htStates = new Hashtable();

		public ServiceController()
		{
		}

		public ServiceController(string name, string machineName)
		{
			ServiceName = name;
			MachineName = machineName;
		}

		public string MachineName { get; set; }

		public string ServiceName { get; set; }

		private string Key { get { return (MachineName + "\\" + ServiceName).ToLowerInvariant(); } }

		public ServiceControllerStatus Status
		{
			get
			{
				lock (s_htStates)
					return s_htStates.ContainsKey(Key) ? (ServiceControllerStatus)s_htStates[Key] : ServiceControllerStatus.Stopped;
			}
		}

		public void Refresh()
		{
		}

		public void Start()
		{
			lock (s_htStates) s_htStates[Key] = ServiceControllerStatus.Running;
		}

		public void Stop()
		{
			lock (s_htStates) s_htStates[Key] = ServiceControllerStatus.Stopped;
		}
	}
}
