using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using System.IO;
using System.Globalization;

namespace Pridevex.ZWave.Logging
{
	/// <summary>
	/// Logging class for the Pridevex.ZWaveLibrary and Pridevex.ZWaveController
	/// </summary>
	public class ZWaveLogging : IDisposable
	{
		/// <summary>
		/// The file path of the logging file
		/// </summary>
        private string _logFilePath = "log.txt";

		/// <summary>
		/// Get the file path of the logging file
		/// </summary>
		private string logFilePath
		{
			get { return _logFilePath; }
		}

        /// <summary>
        /// Get the path used as prefix for the startup backup of the log file.
        /// </summary>
        private string current_path
        {
            get { return "."; }
        }

        /// <summary>
        /// The mutex object to synchronize access for this function
        /// </summary>
        private System.Threading.Mutex mutexLog = new System.Threading.Mutex();

		/// <summary>
		/// The mutex object to synchronize writing access to the file, which all loggers share
		/// </summary>
		private static System.Threading.Mutex mutexFileLog = new System.Threading.Mutex();

		/// <summary>
		/// A delegate type for callbacks
		/// </summary>
		/// <param name="logString">Message that has been logged</param>
		public delegate void LogEventHandler(string logString);

		/// <summary>
		/// Declare an event with the LogEventHandler delegate type
		/// </summary>
		public event LogEventHandler LogEvent;

        /// <summary>
        /// The maximum size of the log file
        /// </summary>
        private long _logMaxSize = 1000000;

        /// <summary>
        /// Get or set the maximum log file size.
        /// </summary>
        public long LogMaxSize
        {
            get
            {
                return _logMaxSize;
            }

            set
            {
                _logMaxSize = value;
            }
        }

		/// <summary>
		/// Get the first installed instance of the logging class
		/// </summary>
		/// <param name="module">The module the logging is going to be used for</param>
		/// <returns>The logging class</returns>
		public static ZWaveLogging GetInstance(string module)
		{
			return GetInstance(module, true);
		}
		
		/// <summary>
		/// Get the first installed instance of the logging class
		/// </summary>
		/// <param name="module">The module the logging is going to be used for</param>
		/// <param name="enable">Enable or disable logging for this module</param>
		/// <returns>The logging class</returns>
		public static ZWaveLogging GetInstance(string module, bool enable)
		{
			if(module == null)
			{
				throw new ArgumentNullException("module");
			}
			
			// Module names are lowercased with the current culture, so "FrameLayer" and
			// "framelayer" share one instance and the first call's enable flag wins.
			if (logTable.ContainsKey(module.ToLower(CultureInfo.CurrentCulture)))
			{
				return (ZWaveLogging) logTable[module.ToLower(CultureInfo.CurrentCulture)];
			}

			// Create an instance of the logging class
			ZWaveLogging logger	= new ZWaveLogging(module, enable);
			// Hashtable.Add throws if two threads reach this point for the same new module,
			// because the lookup and the add are not locked together.
			logTable.Add(module.ToLower(CultureInfo.CurrentCulture), logger);
			return logger;
		}

		/// <summary>
		/// Enable a module
		/// </summary>
		/// <param name="module">The module to enable</param>
		/// <param name="enable">If true the module is enabled, else it is disabled</param>
		public static void EnableModule(string module, bool enable)
		{
			if(module == null)
			{
				throw new ArgumentNullException("module");
			}
			
			if (logTable.ContainsKey(module.ToLower(CultureInfo.CurrentCulture)))
			{
				ZWaveLogging logger = (ZWaveLogging) logTable[module.ToLower(CultureInfo.CurrentCulture)];
				logger.Enable = enable;
			}
		}

		/// <summary>
		/// Function that enables or disables debug output from the mainfile
        /// reading and writing to the communication port.
		/// </summary>
		/// <param name="enable">If true debug output is enabled else disabled</param>
		public static void EnableDebug(bool enable)
		{
            // This throws if either module has not been created through GetInstance yet: the cast
            // yields null and the Enable assignment fails.
            ZWaveLogging logger = (ZWaveLogging)logTable["framelayer"];            
            logger.Enable = enable;            
            
            logger = (ZWaveLogging) logTable["sessionlayer"];
            logger.Enable = enable;
		}

		/// <summary>
		/// A table containing all installed logging objects for all modules
		/// </summary>
		static Hashtable logTable = new Hashtable(10);

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="module">The module that uses the logging object</param>
		/// <param name="enable">If true logging is enabled else disabled</param>
		private ZWaveLogging(string module, bool enable)
		{
			this.module = module;
			this.enable = enable;

			// FileCreated is static, so only the first logger backs up and deletes the old log; every
			// module logger subscribes the file writer.
			logFile = new FileInfo(logFilePath);
			if(!FileCreated)
			{
				if(logFile.Exists)
				{
					// Backup the log file
					DateTime date = DateTime.Now;
					// The backup name holds day, month, hour, minute and second, for example
					// 07-03-14_05_09.txt, so two startups within the same second collide and
					// CopyTo throws.
					String filename = String.Format(CultureInfo.InvariantCulture,
                        "{0:00}-{1:00}-{2:00}_{3:00}_{4:00}.txt", date.Day, date.Month,
						date.Hour, date.Minute, date.Second);
					// The "." prefix keeps the backup beside the log, for example .\07-03-14_05_09.txt.
					logFile.CopyTo(current_path + "\\" + filename);

					// Delete the old log file
					logFile.Delete();
				}

				FileCreated = true;
			}
			LogEvent += new LogEventHandler(LogFileWrite);
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public ZWaveLogging()
		{
			logFile = new FileInfo(logFilePath);
			LogEvent += new LogEventHandler(LogFileWrite);
		}

		/// <summary>
		/// Enable logging for this module
		/// </summary>
		public bool Enable
		{
			get
			{
				return enable;
			}
			set
			{
				enable = value;
			}
		}

        /// <summary>
        /// The Name of the software module currently using the
        /// log class.
        /// </summary>        
        private string module;

		/// <summary>
		/// Write to the log file. Each line is formatted as follows:<br />
		/// WriteDate-WriteTime.Milliseconds Text<br />
		/// </summary>
		/// <param name="text">Write to the log file</param>
		public void Write(string text)
		{
			// A logger built with the public constructor has a null module and therefore ignores
			// the enable flag.
			if(module != null && !enable)
				return;


			mutexLog.WaitOne();

			// Only loggers that subscribed a handler produce output; each handler is queued with
			// the line and runs on the thread pool.
			if(LogEvent != null)
			{
				StringBuilder logString	= new StringBuilder(32);
				
				// Write the current date
				DateTime now		= DateTime.Now;
				logString.Append(String.Format(CultureInfo.InvariantCulture,
                    "{0:0000}{1:00}{2:00}-", now.Year, now.Month, now.Day));
				logString.Append(now.ToLongTimeString());
				logString.Append(".");
				logString.Append(String.Format(CultureInfo.InvariantCulture, "{0:000} ", now.Millisecond));
				logString.Append(text);

                writeElement w;
				w.str = logString.ToString();
				w.handler = null;

				// Each subscribed handler adds one write of the same line; writeCompleted lets at
				// most one write run on the thread pool, and the rest wait in the queue.
				foreach (Delegate d in LogEvent.GetInvocationList())
				{
					w.handler = (LogEventHandler)d;
					// writeCompleted and writeQueue are also changed by RunWrite on a pool
					// thread without mutexLog, so ordering between lines relies on this handoff.
					if (writeCompleted)
					{
						writeCompleted = false;
						System.Threading.ThreadPool.QueueUserWorkItem(
							new System.Threading.WaitCallback(RunWrite), w);
					}
					else
					{
						writeQueue.Enqueue(w);
					}
				}				
			}
			mutexLog.ReleaseMutex();
		}

		/// <summary>
		/// A write element that is used by the queue
		/// </summary>
		struct writeElement 
		{
            /// <summary>
            /// Log text
            /// </summary>
            public string str;

            /// <summary>
            /// Handler of the log event.
            /// </summary>
            public LogEventHandler handler;
		};

		/// <summary>
		/// Write a message to the logging output
		/// </summary>
		/// <param name="logStr">The message that should be written to the logging output</param>
		private void LogFileWrite(object logStr)
		{
			// Runs on a thread pool thread; mutexFileLog keeps the rotation check and the append
			// from overlapping when more than one write runs at the same time.
			String str			= (String) logStr;
			mutexFileLog.WaitOne();
			try
			{
				logFile.Refresh();

				// Check if the log file has reached the maximum size
				if(logFile.Exists && logFile.Length >= LogMaxSize)
				{
					try
					{
						// With a dot past position 0 the backup keeps the extension, for example
						// log.txt becomes log_.txt; otherwise the minute is appended, for example
						// log_20240307-1405.
						int dotIx = logFilePath.LastIndexOf('.');
						string backupPath;

						if (dotIx > 0)
						{
							int extensionLength  = logFilePath.Length - dotIx;
							backupPath = logFilePath.Substring(0, dotIx) + "_"
								+ logFilePath.Substring(dotIx, extensionLength);
						}
						else
						{
							DateTime now = DateTime.Now;
							string dateTime = String.Format(CultureInfo.InvariantCulture,
								"{0}{1:00}{2:00}-{3:00}{4:00}", now.Year, now.Month, now.Day,
								now.Hour, now.Minute);

							backupPath = logFilePath + "_" + dateTime;
						}
					
						// The previous backup gives way, so the log that was just full is kept.
						File.Delete(backupPath);
						File.Move(logFilePath, backupPath);
					}
					catch // If the move still fails we delete the full log
					{
						File.Delete(logFilePath);
					}
				}

				// Open the log file and write it to the log
				FileStream fileStream	= new System.IO.FileStream(logFilePath,
											System.IO.FileMode.Append, System.IO.FileAccess.Write);
				StreamWriter sr			= new System.IO.StreamWriter(fileStream);
				sr.WriteLine(str);
				sr.Flush();
				sr.Close();
			}
			catch (IOException)
			{
				// A locked or unwritable log file loses this line only; the next line tries again.
			}
			catch (UnauthorizedAccessException)
			{
			}
			finally
			{
				mutexFileLog.ReleaseMutex();
			}
		}

		/// <summary>
		/// Hands a queued line to its handler, then starts the next queued write
		/// </summary>
		/// <param name="element">The queued write element</param>
		private void RunWrite(object element)
		{
			((writeElement) element).handler(((writeElement) element).str);

			// Each completed write schedules the next queued line, which keeps the writes one at a
			// time in arrival order.
			if (writeQueue.Count > 0)
			{
				writeElement w = (writeElement) writeQueue.Dequeue();
				System.Threading.ThreadPool.QueueUserWorkItem(
					new System.Threading.WaitCallback(RunWrite), w);
			}
			else
			{
				writeCompleted = true;
			}
		}

		/// <summary>
		/// Backup the log file to the device
		/// </summary>
		/// <param name="path">The path to the where the log file should be backed up</param>
		public void Backup(string path)
		{
			// Check if the directory exists
			if(!System.IO.Directory.Exists(path))
			{
				try
				{
					// The directory does not exist, we create it
					System.IO.Directory.CreateDirectory(path);
				}
				catch
				{
					System.Console.WriteLine("Failed to create backup directory");
					throw;
				}
			}
			
			StringBuilder destLogFile		= new StringBuilder();
			destLogFile.Append(path);
			destLogFile.Append("\\");
			// The whole log path is appended after the separator, so an absolute or nested
			// LogFilePath produces an invalid destination. File.Copy refuses to overwrite an
			// existing copy.
			destLogFile.Append(logFilePath);
			System.IO.File.Copy(logFilePath, destLogFile.ToString());
		}
		
		#region IDisposable Members
		/// <summary>
		/// Indicates if the object is disposed.
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			// Only mutexLog is closed; mutexFileLog stays open, and Write after Dispose throws on
			// the closed mutex.
			Dispose(true);
		}
		
		/// <summary>
		/// Disposes the object.
		/// </summary>
		/// <param name="disposing">Indicates if we are disposing.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!this.disposed)
			{
				// Indicate that we are disposing
				this.disposed = true;

				// If disposing equals true, dispose the managed resources.
				if(disposing)
				{
					// Dispose can only be called once
					mutexLog.Close();

					// Take this object off the finalization queue and prevent finalization code 
					// for this object from executing a second time
					GC.SuppressFinalize(this);
				}
			}
		}

		#endregion
        
        /// <summary>
        /// The log file
        /// </summary>
		private System.IO.FileInfo logFile;

		/// <summary>
		/// Tells if the log file has been created
		/// </summary>
		static bool FileCreated;

		/// <summary>
		/// Enable or disable for this module
		/// </summary>
		bool enable;

		/// <summary>
		/// A flag that tells if the write is initialized
		/// </summary>
		bool writeCompleted = true;

		/// <summary>
		/// A queue for holding the write strings
		/// </summary>
		Queue writeQueue = new Queue();
	}
}
