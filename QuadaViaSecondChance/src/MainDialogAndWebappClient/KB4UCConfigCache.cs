/*
 * Keeps one process-wide configuration object that is stored as encrypted XML in the app data
 * directory. Initialize reads and decrypts the file. If that fails it falls back to the ".old.xml"
 * backup, and then to a fresh default config, before it recreates a file watcher on the file. Save
 * serializes and encrypts Config into ".new.xml", rotates the current file to ".old.xml" and moves
 * the new file into place. Both methods run under a global named mutex and a local lock. The
 * watcher reloads through Initialize and raises the update event, but the _changedByOwnSave flag
 * lets it skip one event caused by Save.
 */
namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
	using System;
	using System.Collections.Concurrent;
	using System.IO;
	using System.Security;
	using System.Xml.Serialization;
	using QuadaVia.SecondChance.Common;
	using QuadaVia.SecondChance.Logging;
	using Logging.Api;

	public class KB4UCConfigCache : IDisposable
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The constructor is private, so this instance, exposed through Instance, is the only one.
		/// </summary>
		private static readonly KB4UCConfigCache _singleton = new KB4UCConfigCache();
		/// <summary>
		/// Save refuses to write while this is false, so every Initialize path sets it before
		/// calling Save.
		/// </summary>
		private bool isInitialized;
		/// <summary>
		/// Set by Save so the next watcher event is ignored, and cleared by that event, by a failed
		/// write or at the end of Initialize.
		/// </summary>
		private bool _changedByOwnSave;
		private FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
		private string _configFilePath = string.Empty;
		private readonly object _syncRoot = new object();

		private KB4UCConfigCache()
		{
		}

		public event OnKB4UCConfigUpdatedEventHandler OnKB4UCConfigUpdatedEvent;

		public static KB4UCConfigCache Instance => _singleton;

		public KB4UCConfig Config { get; set; }

		public void Initialize()
		{
			// Until this reload assigns Config again, any Save from elsewhere only logs an error.
			isInitialized = false;

			var appDataPath = DataDirAndEveryoneFullAccess.GetAppDataPath();
			_configFilePath = Path.Combine(appDataPath, BrandingNS.ProductFileName.Kb4ucconfigXml);
			try
			{
				// Waits up to 5000 ms for the mutex that Save also takes. A timeout throws and is
				// caught below, so Config and the current watcher stay as they were.
				using (new ProcessLock(5000, "UCConfigMutex", true))
				{
					if (File.Exists(_configFilePath))
					{
						lock (_syncRoot)
						{
							try
							{
								using (var reader = new StringReader(new EncryptionForConfigurationFile().DecryptString(File.ReadAllText(_configFilePath))))
								{
									var serializer = new XmlSerializer(typeof(KB4UCConfig));
									Config = (KB4UCConfig)serializer.Deserialize(reader);
									// A null result is treated as invalid content: the raw file is
									// logged and replaced by a default config.
									if (Config is null)
									{
										try
										{
											Logger.Error(File.ReadAllText(_configFilePath));
										}
										catch
										{
										}

										Logger.Error("The curent content of the file '" + _configFilePath + "' is invalid. Re-initializing. Please see previous log line.");
										Config = new KB4UCConfig();
										isInitialized = true;
										// Save takes the same named mutex and _syncRoot again on
										// this thread, and both allow the same thread to reenter.
										Save();
									}

									isInitialized = true;
								}
							}
							catch (Exception e)
							{
								// Any failure to decrypt or deserialize lands here, and the copy
								// that the last Save rotated out is tried next.
								if (File.Exists(_configFilePath + ".old.xml"))
								{
									try
									{
										using (var reader = new StringReader(new EncryptionForConfigurationFile().DecryptString(File.ReadAllText(_configFilePath + ".old.xml"))))
										{
											var serializer = new XmlSerializer(typeof(KB4UCConfig));
											Config = (KB4UCConfig)serializer.Deserialize(reader);
											// The readable backup is copied over the broken main
											// file so that the next read succeeds.
											File.Copy(_configFilePath + ".old.xml", _configFilePath, true);
											isInitialized = true;
										}
									}
									catch (Exception e2)
									{
										try
										{
											// The backup is unreadable too, so it is removed and
											// defaults are written in its place.
											File.Delete(_configFilePath + ".old.xml");
										}
										catch
										{
										}

										Config = new KB4UCConfig();
										isInitialized = true;
										Logger.Information("Back-up corrupt, too. Re-initializing config file");
										// The default config is written to the log in encrypted
										// form rather than as plain XML.
										Logger.Information(new EncryptionForConfigurationFile().EncryptForLogging(Config.ToXmlString()));
										Save();
										Logger.Error(string.Empty, e2);
									}
								}
								else
								{
									try
									{
										// With no backup, the broken file is removed and Save
										// below recreates it from defaults.
										File.Delete(_configFilePath);
									}
									catch
									{
									}

									isInitialized = true;
									Config = new KB4UCConfig();
									Logger.Information("Main config corrupt, no backup. Re-initializing file");
									Logger.Information(new EncryptionForConfigurationFile().EncryptForLogging(Config.ToXmlString()));
									Save();
								}

								// The first error is logged on every fallback path, including a
								// successful restore from the backup.
								Logger.Error(string.Empty, e);
							}
						}
					}
					else
					{
						// On first run there is no file, so defaults are created and Save writes
						// the file.
						Config = new KB4UCConfig();
						isInitialized = true;
						Save();
					}

					// Replaces the previous watcher, which on the first call is the unused one
					// from the field initializer, with one that watches only this file name in its
					// directory.
					fileSystemWatcher.Dispose();
					fileSystemWatcher = new FileSystemWatcher
					{
						Path = Path.GetDirectoryName(_configFilePath),
						IncludeSubdirectories = false,
						Filter = Path.GetFileName(_configFilePath),
					};
					fileSystemWatcher.Changed += Config_Changed;
					fileSystemWatcher.Created += Config_Changed;
					fileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime;
					// A Save above ran before this watcher existed, so no event of its own will
					// clear the flag.
					_changedByOwnSave = false;
					fileSystemWatcher.EnableRaisingEvents = true;
				}

			}
			catch (Exception e1)
			{
				Logger.Error("Error obtaining mutex ucconfig", e1);
			}
		}

		public void Save()
		{
			if (isInitialized)
			{
				// The flag is set before writing so that the watcher event caused by the move
				// below is skipped.
				_changedByOwnSave = true;

				var blankNamespaces = new XmlSerializerNamespaces();
				// An empty prefix and namespace stop the serializer from adding xmlns declarations
				// to the root element.
				blankNamespaces.Add(string.Empty, string.Empty);
				try
				{
					using (new ProcessLock(5000, "UCConfigMutex", true))
					{
						lock (_syncRoot)
						{
							// Writing to a side file first leaves the live file untouched until
							// the new content is complete.
							using (var stream = File.Create(_configFilePath + ".new.xml"))
							{
								using (var writer = new StringWriter())
								{
									try
									{
										var serializer = new XmlSerializer(typeof(KB4UCConfig));
										serializer.Serialize(writer, Config, blankNamespaces);
										var encryptedConfig = new EncryptionForConfigurationFile().EncryptString(writer.ToString());
										// ASCII gives one byte per char, so encryptedConfig.Length equals the
										// byte count.
										stream.Write(System.Text.Encoding.ASCII.GetBytes(encryptedConfig), 0, encryptedConfig.Length);
									}
									catch (Exception e)
									{
										// The current file stays in place rather than an empty one.
										Logger.Error("Error writing out config file", e);
										// No move follows, so no watcher event will clear the
										// flag, and it is reset here.
										_changedByOwnSave = false;
										return;
									}
								}
							}

							try
							{
								var fileSecurity = File.GetAccessControl(_configFilePath + ".new.xml");
								var everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
								fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
									everyone, System.Security.AccessControl.FileSystemRights.FullControl,
									System.Security.AccessControl.AccessControlType.Allow));
							}
							catch
							{
							}

							// The current file becomes ".old.xml", the fallback that Initialize
							// reads when the main file is broken.
							if (File.Exists(_configFilePath))
							{
								new FileMoverWithOverwrite().MoveFile(_configFilePath, _configFilePath + ".old.xml", true);
							}

							new FileMoverWithOverwrite().MoveFile(_configFilePath + ".new.xml", _configFilePath, true);
						}
					}
				}
				catch (Exception e1)
				{
					// A mutex timeout or a failed move is only logged, and _changedByOwnSave stays
					// set in that case.
					Logger.Error("Error obtaining mutex ucconfig for save", e1);
				}
			}
			else
			{
				Logger.Error("KB4SCConfigCache has not been initialized");
			}
		}

		private void Config_Changed(object sender, FileSystemEventArgs e)
		{
			Logger.Debug($">> change type {e.ChangeType}");
			// An event while the flag is clear is treated as an outside edit: the config is
			// reloaded and subscribers get the new object.
			if (!_changedByOwnSave)
			{
				Initialize();
				OnKB4UCConfigUpdatedEvent?.Invoke(this, new KB4UCConfigUpdatedEventArgs(Config));
			}
			else
			{
				// Only the first event after a Save is consumed.
				_changedByOwnSave = false;
			}
		}
		private bool disposedValue;

		/// <summary>
		/// The watcher is the only resource this class disposes.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					fileSystemWatcher.Dispose();
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(true);
		}
	}
}
