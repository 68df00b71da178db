using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace LorvonorCore
{
	/// <summary>
	/// Static in-memory log shared by the whole process. Every access to the cache and to
	/// lastLogEntry goes through lock(logCache), so that object must stay the same instance for the
	/// lifetime of the process.
	/// </summary>
	public class Log
	{
		/// <summary>
		/// One log record. Its text is formatted when it is added, and only the formatted string is
		/// kept in the cache.
		/// </summary>
		public class LogEntry : ICloneable
		{
			// ---------- static ----------
			static int idCounter = 0;

			// Attribs:
			// --------

			// session wide unique
			int id;

			LogEntryType type;

			object sender;
			DateTime timestamp;
			String message;
			object[] messageArgs;
			int repetitions;

			public LogEntry(LogEntryType type, object sender, string message, params object[] messageArgs)
			{
				this.timestamp = DateTime.Now;
				this.repetitions = 0;

				// The counter is not incremented under a lock, so ids are only sequential when
				// entries are created one at a time.
				this.id = idCounter;
				idCounter++;

				this.type = type;
				this.sender = sender;
				this.message = message;
				this.messageArgs = messageArgs;
			}

			public int Repetitions
			{
				get { return repetitions; }
				set { repetitions = value; }
			}

			public int Id
			{
				get { return id; }
			}

			public LogEntryType Type
			{
				get { return type; }
			}

			public object Sender
			{
				get { return sender; }
			}

			public DateTime Timestamp
			{
				get { return timestamp; }
			}

			public string Message
			{
				get { return message; }
			}

			public object[] MessageArgs
			{
				get { return messageArgs; }
			}

			/// <summary>
			/// Entries count as equal when type, message and argument values match and the sender
			/// is the same reference. Timestamp, id and repetitions are ignored. Used to merge
			/// consecutive duplicates.
			/// </summary>
			public bool ContentEqual(LogEntry otherEntry)
			{
				if (otherEntry != null &&
				    this.type == otherEntry.type &&
				    this.sender == otherEntry.sender &&
				    this.message == otherEntry.message &&
				    this.messageArgs.Length == otherEntry.messageArgs.Length)
				{
					for (int i = 0; i < this.messageArgs.Length; i++)
					{
						if (!object.Equals(this.messageArgs[i], otherEntry.messageArgs[i]))
						{
							return false;
						}
					}
					return true;
				}

				return false;
			}

			public override String ToString()
			{
				// indicates repetition of log entry
				string repetitionInfo = "";
				if (repetitions > 0)
				{
					// Repetitions counts extra occurrences, so the display shows the total: two
					// identical entries in a row give repetitions 1 and " [2]".
					repetitionInfo = " [" + (repetitions + 1) + "]";
				}

				// indicates entry type
				char typeInfo = Log.InfoIndicator;
				if (type == LogEntryType.Error)
				{
					typeInfo = Log.ErrorIndicator;
				}

				string message;
				// Only call string.Format when there are arguments, so a message with literal
				// braces and no arguments is not parsed as a format string.
				if (this.messageArgs.Length > 0)
				{
					message = string.Format(this.message, this.messageArgs);
				}
				else
				{
					message = this.message;
				}

				// e.g. "! 2 14:34:57  >  (3)  >  PN-Protocol  >  DCP device ident at 192.168.250.11 failed! Timeout."
				return string.Format("{0} {1}  >  {2}{3}  >  {4}  >  {5}", typeInfo, this.id, this.timestamp.ToLongTimeString(), repetitionInfo, this.sender, message);
			}

			/// <summary>
			/// A shallow copy: sender and the messageArgs array are shared with the original.
			/// </summary>
			public object Clone()
			{
				return this.MemberwiseClone();
			}
		}

		//! indicator for error
		public const char ErrorIndicator = '!';

		//! indicator for normal log entry
		public const char InfoIndicator = ' ';

		/// <summary>
		/// Number of cached lines GetLog shows, and the number left in memory after an automatic
		/// flush to the file.
		/// </summary>
		public const int BufferSize = 500;

		public const string DefaultFileName = "LORVONOR.log";

		private static StringCollection logCache = new StringCollection();

		private static String logFile = null;

		private static Boolean isInitialized = false;

		private static Boolean detailedLog = false;

		public static event LogEntryEventHandler LogItemAdded;
		public static event EventHandler LogFileChanged;

		private static LogEntry lastLogEntry = null;

		private Log()
		{
			//non-instatable class ...
		}

		/// <summary>
		/// If the requested file cannot be used, fall back to the default file name in the temp
		/// folder. isInitialized is set even when that fallback fails too.
		/// </summary>
		public static void Initialize(String logFile)
		{
			bool success = Log.SetLogFile(logFile);

			if (!success)
			{
				Log.SetLogFile(Path.Combine(Path.GetTempPath(), DefaultFileName));
			}

			isInitialized = true;
		}

		public static Boolean IsInitialized
		{
			get { return Log.isInitialized; }
		}

		public static String LogFile
		{
			get { return logFile; }
		}

		public static Boolean DetailedLog
		{
			get { return Log.detailedLog;}
			set
			{
				if (value != Log.detailedLog)
				{
					Log.detailedLog = value;
				}
			}
		}

		/// <summary>
		/// Set new file to write all log-data to. If the specified file cannot
		/// be set or created/accessed or can't be copied, false is returned and new file has NOT
		/// been set. (Then, the log file still points to the previous one).
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public static bool SetLogFile(string file)
		{
			// Null, empty or the current file are rejected with false. No file is created and no
			// event is raised.
			if (!String.IsNullOrEmpty(file) && file != Log.logFile)
			{
				lock (Log.logCache)
				{
					StreamWriter sr = null;

					try
					{
						// Opening with append false checks that the path is writable and clears
						// the file before the old log is copied over it.
						sr = new StreamWriter(file, false);
						sr.Close();
					}
					catch
					{
						// ignore any error. Fallback to previous logfile ...
						file = null;
					}

					// Previous log contents are carried over so the new file holds the full
					// history. A failed copy leaves the old file in use.
					if (file != null && Log.logFile != null)
					{
						try
						{
							File.Copy(Log.logFile, file, true);
						}
						catch
						{
							// ignore any error. Fallback to previous logfile ...
							file = null;
						}
					}

					if (file != null)
					{
						Log.logFile = file;
						if (LogFileChanged != null) LogFileChanged(typeof(Log), EventArgs.Empty);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Writes string based on the given arguments to the log.
		/// </summary>
		/// <param name="sender">Object that logs the entry.</param>
		/// <param name="message">String format to log.</param>
		/// <param name="args">Optional arguments for the string to log.</param>
		public static void Info(Object sender, String message, params Object[] args)
		{
			LogIt(new LogEntry(LogEntryType.Info, sender, message, args));
		}

		/// <summary>
		/// Writes string based on the given arguments to the log.
		/// </summary>
		/// <param name="sender">Object that logs the entry.</param>
		/// <param name="message">String format to log.</param>
		/// <param name="args">Optional arguments for the string to log.</param>
		public static void Error(Object sender, String message, params Object[] args)
		{
			LogIt(new LogEntry(LogEntryType.Error, sender, message, args));
		}

		/// <summary>
		/// Write all logs from internal cache to log file. After that, the log cache is emptied.
		/// </summary>
		public static void DumpLog()
		{
			// logFile is set to null if opening it fails, so after one write error no more dumps
			// happen until SetLogFile is called again.
			if (LogFile != null)
			{
				lock (Log.logCache)
				{
					StreamWriter sr = null;
					try
					{
						sr = new StreamWriter(logFile, true);
					}
					catch
					{
						sr = null;
						logFile = null;
					}
					if (sr != null)
					{
						try
						{
							// Lines are removed one at a time after they are written, so if a
							// write throws, lines not yet written stay in the cache.
							while (Log.logCache.Count > 0)
							{
								sr.WriteLine(Log.logCache[0]);
								Log.logCache.RemoveAt(0);
							}
						}
						finally
						{
							sr.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns at most the last BufferSize cached lines, joined by newlines with no trailing
		/// newline. Unless DetailedLog is on, only lines starting with ErrorIndicator are returned.
		/// </summary>
		public static String GetLog()
		{
			lock (Log.logCache)
			{
				StringBuilder sb = new StringBuilder();
				for (int i = Math.Max(0, Log.logCache.Count - Log.BufferSize); i < Log.logCache.Count; i++)
				{
					// Indexing [0] assumes every cached line is non-empty. ToString always starts
					// with the type character.
					if (Log.detailedLog || Log.logCache[i][0] == Log.ErrorIndicator)
					{
						sb.Append(Log.logCache[i]);
						sb.Append(Environment.NewLine);
					}
				}
				if (sb.Length > 0)
				{
					sb.Remove(sb.Length - Environment.NewLine.Length, Environment.NewLine.Length);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Adds an entry to the cache, notifies listeners and, from 1000 cached lines on, moves the
		/// oldest lines to the log file.
		/// </summary>
		private static void LogIt(LogEntry logItem)
		{
			lock (Log.logCache)
			{
				// aggregate ...
				if (logItem.ContentEqual(lastLogEntry))
				{
					logItem.Repetitions = lastLogEntry.Repetitions + 1;

					// Replace last logged item with new one
					if (logCache.Count > 0)
					{
						logCache.RemoveAt(logCache.Count - 1);
					}
				}

				// Add the logged data to the internal cache
				Log.logCache.Add(logItem.ToString());

				// Stored even when the entry is not passed to listeners, so that deduplication
				// also works for filtered info entries.
				Log.lastLogEntry = logItem;

				// ... and notify all listeners, if any
				if (logItem.Type == LogEntryType.Error || Log.detailedLog)
				{
					if (LogItemAdded != null)
					{
						// Handlers get a clone, so changes to Repetitions on the cached entry do
						// not reach an entry already handed out.
						LogItemAdded(typeof(Log), new LogEntryEventArgs((LogEntry)logItem.Clone()));
					}
				}

				// save log dump if cache too big ...
				if (Log.logCache.Count >= 1000 && Log.logFile != null)
				{
					StreamWriter sr = null;
					try
					{
						sr = new StreamWriter(Log.logFile, true);
					}
					catch
					{
						// ignore any error. Fallback to previous logfile ...
						sr = null;
						logFile = null;
					}
					if (sr != null)
					{
						try
						{
							// Writes out the oldest lines until BufferSize remain. Starting from
							// 1000 cached lines, 500 are written to the file.
							while (Log.logCache.Count > Log.BufferSize)
							{
								sr.WriteLine(Log.logCache[0]);
								Log.logCache.RemoveAt(0);
							}
						}
						finally
						{
							sr.Close();
						}
					}
				}
			}
		}

		public delegate void LogEntryEventHandler(object sender, LogEntryEventArgs e);

		public class LogEntryEventArgs : EventArgs
		{
			LogEntry entry;

			public LogEntryEventArgs(LogEntry entry)
			{
				this.entry = entry;
			}

			public LogEntry Entry
			{
				get { return entry; }
			}
		}

		public enum LogEntryType { Info, Error }

		private delegate void PrintDelegate(LogEntry logEntry);
	}
}
