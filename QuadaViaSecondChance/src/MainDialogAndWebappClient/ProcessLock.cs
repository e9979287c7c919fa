/*
 * Holds a named system mutex for the lifetime of a using block, so that code in separate processes
 * runs one at a time. The constructor opens or creates the mutex, grants everyone full access and
 * waits for it, throwing TimeoutException if the wait expires. Dispose releases the mutex when it
 * was acquired and then closes it.
 */
namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
	using System;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using System.Threading;
	using QuadaVia.SecondChance.Common;
	using Logging.Api;

	public sealed class ProcessLock : IDisposable
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public bool _hasAcquired;
		public Mutex _mutex;

		public ProcessLock(int timeOutInMS, string mutexName, bool useGlobal)
		{
			InitMutex(mutexName, useGlobal);
			try
			{
				if (timeOutInMS < 0)
				{
					// A negative timeout means waiting without limit.
					_hasAcquired = _mutex.WaitOne(-1, false);
				}
				else
				{
					_hasAcquired = _mutex.WaitOne(timeOutInMS, false);
				}

				if (!_hasAcquired)
				{
					_mutex.Close();
					throw new TimeoutException("Timeout waiting for exclusive access on SingleInstance");
				}
			}
			catch (AbandonedMutexException)
			{
				// An abandoned mutex still passes ownership to this thread, so it counts as
				// acquired.
				_hasAcquired = true;
			}
		}

		private void InitMutex(string mutexName, bool useGlobal)
		{
			// For example, "UCConfigMutex" with useGlobal true gives "Global\{UCConfigMutex}".
			var mutexId = $"{(useGlobal ? "Global" : "Local")}\\{ "{" + mutexName + "}"}";
			_mutex = new Mutex(false, mutexId);

			try
			{
				var allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
				var securitySettings = new MutexSecurity();
				securitySettings.AddAccessRule(allowEveryoneRule);
				_mutex.SetAccessControl(securitySettings);
			}
			catch (Exception e)
			{
				// If the access rule cannot be set, the mutex is still used with its default
				// security.
				Logger.Error("Unable to set mutex security", e);
			}
		}

		public void Dispose()
		{
			if (_mutex != null)
			{
				if (_hasAcquired)
				{
					_mutex.ReleaseMutex();
				}

				_mutex.Close();
			}
		}
	}
}
