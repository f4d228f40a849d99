/*
 * Runs a sync of one accounting-file connection against the server on thread-pool threads, so
 * Start returns at once. Start queues StartInBackground, which takes the bulk syncer's lock and
 * then its own, resets the shared static state and hands off to OpenConnection. OpenConnection
 * opens the file, makes sure it has a guid and sync key, then syncs it and each other file id the
 * server lists for it. For each file, StartSyncInternal asks the server for a first query, runs it
 * against the connection, uploads it and receives the next query until the server returns null.
 * All run state lives in static fields used by one run at a time. OnSyncComplete raises
 * SyncComplete and then calls Stop, which disposes the connection, clears that state and ends the
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using AutoMapper;
using NLog;
using MelreNex.CyleBex.Shared;
using MelreNex.CyleBex.Shared.SharedExtensions;
using DormeRa.SyncClient.AutoUpdate;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.Properties;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncService.Shared;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.Quickbooks.CustomExceptions;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using DormeRa.SyncService.Shared.Utility;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.Reporting.DateHelpers;

namespace DormeRa.SyncClient.Syncing
{
	internal static class FileSyncer
	{
		public delegate void QbConnectionObtainedHandler(SyncEventArgs syncEventArgs);

		public delegate void QueryCompleteHandler(QueryCompleteEventArgs queryCompleteEventArgs);

		public delegate void WeltebexConnectionErrorHandler(string message);

		public delegate void SyncCompleteHandler(SyncEventArgs syncEventArgs);

		public delegate void SyncRequiredHandler(int fileId, string filepath);

		public delegate void SyncStartingHandler();

		/// <summary>
		/// Guards InProgress and the connection fields while a run starts or stops;
		/// StartInBackground takes it only after BulkFileSyncer.LockingObject.
		/// </summary>
		public static readonly object LockingObject;

		private static readonly Logger Logger;

		/// <summary>
		/// Queries processed in the current run, across all its files; only Stop resets it, so
		/// progress numbering carries on from one file to the next.
		/// </summary>
		private static int _queryCompleteCount;

		private static IConnection _connection;

		/// <summary>
		/// The file being synced; OpenConnection reassigns it for each other file id, keeping the
		/// first file's guid and sync key.
		/// </summary>
		private static FileId _fileId;

		/// <summary>
		/// Other file ids the server lists for the first file; OpenConnection removes the first
		/// file's own id before syncing them.
		/// </summary>
		private static List<int> _allFiles;

		/// <summary>
		/// Limits fetched for the current file when its initial query is non-null; ProcessQuery
		/// reads the budget range from it.
		/// </summary>
		private static DorraNexLimitations _qvSyncLimitations;

		/// <summary>
		/// Set true under the lock when a run starts and cleared only by Stop; OpenConnection reads
		/// it without the lock to notice that a file's sync has ended the run.
		/// </summary>
		public static bool InProgress { get; private set; }

		/// <summary>
		/// Year cap and desktop flag for the current file, set in StartSyncInternal and passed to
		/// general-ledger queries.
		/// </summary>
		private static int MaxSyncYears { get; set; }

		private static bool IsFileQBD { get; set; }

		static FileSyncer()
		{
			LockingObject = new object();
			Logger = LogManager.GetCurrentClassLogger();
		}

		public static void Start(bool forceSync, IConnection connection)
		{
			Logger.Trace(string.Format("Start({0}, {1})", forceSync, connection));
			// Checked on the caller's thread, so a disabled system fails at once instead of in the
			// background.
			if (!SyncClientSettings.Instance.EnableSyncing)
			{
				throw new Exception("Syncing is disabled on this system");
			}
			ThreadPool.QueueUserWorkItem((object x) => {
				StartInBackgroundSafe(forceSync, connection);
				return;
			});
		}

		private static void StartInBackgroundSafe(bool forceSync, IConnection connection)
		{
			try
			{
				StartInBackground(forceSync, connection);
			}
			catch (Exception exception)
			{
				// An exception left unhandled on a thread-pool thread terminates the process, so
				// anything from StartInBackground is only logged here.
				Logger.ErrorException("StartInBackgroundSafe()", exception);
			}
		}

		private static void StartInBackground(bool forceSync, IConnection connection)
		{
			Logger.Trace("StartInBackground() locking objects");
			// Lock order is BulkFileSyncer's lock, then this class's; Stop takes only the inner
			// one, which Monitor lets this thread re-enter.
			lock (BulkFileSyncer.LockingObject)
			{
				lock (LockingObject)
				{
					Logger.Trace("StartInBackground() locking complete");
					// A second Start while a run is active is dropped without raising any event.
					if (InProgress)
					{
						Logger.Trace("In progress, aborting");
					}
					else
					{
						// Disposes any connection left from an earlier run and zeroes the query
						// count before the new run's state is set.
						Stop();
						// Reset here, with no run going, so that another file's list is never
						// appended to by this run and a running sync keeps its own.
						_fileId = null;
						_allFiles = new List<int>();
						_connection = connection;
						InProgress = true;
						// Raised while both locks are held, so a handler must not wait on another
						// thread that takes either of them.
						OnSyncStarting();
						if (_connection == null)
						{
							Logger.Trace("Unable to start connection: connection is null");
							// OnSyncComplete calls Stop, which clears InProgress again.
							OnSyncComplete(Status.Error, "Null connection");
						}
						else if (!_connection.CanConnect)
						{
							Logger.Trace("Unable to start connection: CanConnect is false");
							OnSyncComplete(Status.Error, string.Concat("Unable to start connection: ", _connection));
						}
						else if (!BulkFileSyncer.InProgress)
						{
							Logger.Trace("Bulk sync not in progress, performing version check");
							VersionCheck.CheckAndDownload(() => {
								OpenConnection(forceSync);
								return;
							}, false);
						}
						else
						{
							Logger.Trace("Bulk sync in progress, ignoring version check");
							// With a bulk sync running, the version check is skipped and
							// OpenConnection is queued on the pool, so it runs after these locks
							// are released.
							ThreadPool.QueueUserWorkItem((object unused) => {
								OpenConnection(forceSync);
								return;
							});
						}
					}
				}
			}
		}

		public static void Stop()
		{
			Logger.Trace("Stop() locking object");
			lock (LockingObject)
			{
				Logger.Trace("Stop() locking complete");
				// Cleared first so the loops in OpenConnection see the run as over.
				InProgress = false;
				if (_connection != null)
				{
					try
					{
						// Dispose failures are swallowed so the fields below are still reset.
						_connection.Dispose();
					}
					catch
					{
					}
					_connection = null;
				}
				_fileId = null;
				_queryCompleteCount = 0;
			}
		}

		/// <summary>
		/// Called with both locks released. Every exit path raises SyncComplete, after any retry
		/// that HandleException runs.
		/// </summary>
		private static void OpenConnection(bool forceSync)
		{
			try
			{
				_connection.OpenConnection();
				_fileId = _connection.GetFileId();
				// A connection with no file id is reported as not linked, as a warning rather than
				// an error.
				if (_fileId == null)
				{
					OnSyncComplete(Status.Warn, string.Format("{0} not linked to Weltebex.", _connection));
					return;
				}
				// A missing guid or sync key is replaced by new ones, the key built from the data
				// source, and written back through the connection before the server is told of the
				// file.
				if (_fileId.Guid == Guid.Empty || string.IsNullOrEmpty(_fileId.SyncKey))
				{
					Guid guid = FileIdUtility.GenerateGuid();
					string syncKey = FileIdUtility.GenerateSyncKey(_connection.DataSource);
					_fileId = new FileId(_fileId.Id, guid, syncKey);
					_connection.UpdateFileId(_fileId);
				}
				SetFileData(_fileId);
			}
			catch (Exception exception)
			{
				// Failures while opening or identifying the file end the run here with no retry.
				Logger.Error<Exception>("Exception", exception);
				string qBErrorStringFromException = QbErrorHandler.GetQBErrorStringFromException(exception);
				if (qBErrorStringFromException == null)
				{
					OnSyncComplete(Status.Error, "Unknown error: " + (exception == null ? null : exception.ToString()));
				}
				else
				{
					Logger.Error(string.Concat("QB exception message: ", qBErrorStringFromException));
					OnSyncComplete(Status.Error, qBErrorStringFromException);
				}
				return;
			}
			try
			{
				Logger.Trace(string.Concat("FileId: ", _fileId));
				OnQbConnectionObtained(Status.Success, string.Format("Syncing: {0}", _connection));
				// _allFiles was emptied by StartInBackground, so it now holds only this server
				// list.
				_allFiles.AddRange(GetOtherFileIds(_fileId));
				// The first file is synced only if the server still has it; a file reported
				// disconnected can still have its other files synced.
				if (!FileDisconnected(_fileId))
				{
					StartSyncInternal(null, false, forceSync, 0);
				}
				// Any file whose sync raised SyncComplete, including one the server found up to
				// date, has run Stop and cleared InProgress, so nothing more runs after it.
				if (InProgress)
				{
					if (FileDisconnected(_fileId) && !_allFiles.Any())
					{
						OnSyncComplete(Status.Warn, string.Format("{0} not linked to Weltebex.", _connection));
					}
					else
					{
						// Example: list [5, 7, 9] with current id 7 becomes [5, 9], synced in that
						// order.
						_allFiles = (
							from x in _allFiles
							where x != _fileId.Id
							select x).ToList();
						foreach (int otherFileId in _allFiles)
						{
							if (!InProgress)
							{
								break;
							}
							// Each other file gets its own id but the first file's guid and sync
							// key.
							_fileId = new FileId(otherFileId, _fileId.Guid, _fileId.SyncKey);
							StartSyncInternal(null, false, forceSync, 0);
						}
						// A file above that ended in OnSyncComplete has already reported the run.
						if (InProgress)
						{
							OnSyncComplete(Status.Success, "File completed syncing, reports will be ready in an hour or less.");
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Error<Exception>("Exception", exception);
				if (ExceptionChecker.IsInvalidCredentailsException(exception))
				{
					OnSyncComplete(Status.Warn, string.Format("{0} not linked to Weltebex.", _connection));
				}
				else
				{
					string qBErrorStringFromException = QbErrorHandler.GetQBErrorStringFromException(exception);
					if (qBErrorStringFromException == null)
					{
						OnSyncComplete(Status.Error, "Unknown error: " + (exception == null ? null : exception.ToString()));
					}
					else
					{
						Logger.Error("QB exception message: " + qBErrorStringFromException);
						OnSyncComplete(Status.Error, qBErrorStringFromException);
					}
				}
			}
		}

		private static bool FileDisconnected(FileId fileId)
		{
			// No file id counts as disconnected, and no request is sent.
			if (fileId == null)
			{
				return true;
			}
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "RequestQueue/IsFileDisconnected");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			FileStatusRequest fileStatusRequest = new FileStatusRequest()
			{
				FileId = Mapper.Map<FileId, FileIdModel>(fileId)
			};
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			FileIdModel fileIdModel = WebRequestHelper.JsonPostProtobuf<FileIdModel>(uri, fileStatusRequest, networkCredential);
			// An Id of 0 in the reply means disconnected; any other Id means the server still has
			// the file.
			return fileIdModel.Id == 0;
		}

		/// <summary>
		/// Syncs the current _fileId: with a null query it first asks the server for one, otherwise
		/// it starts from the given query, skipping its local run when alreadyProcessed. Retries
		/// re-enter here through HandleExceptionBackground with tries raised by one.
		/// </summary>
		private static void StartSyncInternal(Query query, bool alreadyProcessed, bool forceSync, int tries)
		{
			// The setting overrides the caller's forceSync for this call and for any retry it
			// starts.
			if (Settings.Default.ForceIdleSync)
			{
				Logger.Trace("Force idle sync is set to true");
				forceSync = true;
			}
			try
			{
				if (query == null)
				{
					Logger.Trace("first check: query == null");
					try
					{
						SyncClientContext.Instance.AddSyncDetail("Get Initial Query From Weltebex");
						query = FileSyncer.GetInitialQuery(forceSync);
						SyncClientContext.Instance.AddSyncDetail("..Get Initial Query From Weltebex Finished");
						if (query != null)
						{
							// Limits are fetched only when there is work, and are set for this
							// file before any query runs; RetainedEarningsQuery gets the year cap
							// through a static field.
							_qvSyncLimitations = GetSyncLimitations(_fileId);
							SyncClientContext.Instance.AddSyncDetail("Get Query Limitations From Weltebex");
							// When the server sends no limits, GetSyncLimitations fills in 3 years
							// and desktop, the same values as these fallbacks.
							MaxSyncYears = _qvSyncLimitations != null ? _qvSyncLimitations.MaxSyncYearsAllowed : 3;
							IsFileQBD = _qvSyncLimitations != null ? _qvSyncLimitations.IsQBDesktop : true;
							RetainedEarningsQuery.SyncYears = MaxSyncYears;
							SyncClientContext.Instance.AddSyncDetail(string.Concat("..Set Query Limitations to ", MaxSyncYears.ToString(), " years"));
							SyncClientContext.Instance.AddSyncDetail("....Get Query Limitations From Weltebex Finished");
							Logger.Trace("Next query info obtained: ");
							OnSyncRequired(_fileId == null ? 0 : _fileId.Id, _connection == null ? string.Empty : _connection.DataSource);
						}
					}
					catch (Exception exception)
					{
						Logger.ErrorException("Exception", exception);
						if (ExceptionChecker.IsInvalidCredentailsException(exception))
						{
							OnSyncComplete(Status.Warn, string.Format("{0} not linked to Weltebex.", _connection));
						}
						else
						{
							// A failure fetching the initial query retries with a null query, so
							// the whole request for it is repeated.
							HandleException(exception, null, false, forceSync, tries);
						}
						return;
					}
				}
				// A null first query means the server needs nothing; OnSyncComplete then ends the
				// whole run, not just this file.
				if (query == null)
				{
					SyncClientContext.Instance.AddSyncDetail("File is up to date, no sync needed");
					Logger.Trace("Query is null from server, file is considered up to date");
					OnSyncComplete(Status.Success, "File is up to date in Weltebex.");
				}
				else
				{
					// Each pass runs one query against the file and uploads it; the server's reply
					// is the next query, or null once it has nothing more.
					while (query != null)
					{
						// On a retry the query was already run locally, so only its upload is
						// repeated and the accounting file is not queried again; the queries the
						// server answers after it are run as usual.
						if (!alreadyProcessed)
						{
							ProcessQuery(query);
						}
						alreadyProcessed = false;
						try
						{
							string queryName = getQueryName(query);
							// ProcessQuery has already raised _queryCompleteCount, so this number
							// matches the query's "Starting query" number.
							SyncClientContext.Instance.AddSyncDetail(string.Format("......Send query #{0}, {1} to Weltebex", _queryCompleteCount, queryName));
							Logger.Trace("Obtaining next query from server");
							// If the upload throws, query keeps its value, so the retry below
							// re-sends this same query.
							query = Try.This<Query>(() => FileSyncer.GetNextQuery(query), 7, 2000);
							SyncClientContext.Instance.AddSyncDetail(string.Format("........Send query #{0}, {1} to Weltebex Finished", _queryCompleteCount, queryName));
						}
						catch (Exception exception)
						{
							Logger.ErrorException("Exception", exception);
							if (ExceptionChecker.IsInvalidCredentailsException(exception))
							{
								OnSyncComplete(Status.Warn, "QuickBooks® file not linked to Weltebex.");
							}
							else
							{
								HandleException(exception, query, true, forceSync, tries);
							}
							return;
						}
					}
					Logger.Trace("Sync complete");
				}
			}
			catch (Exception exception)
			{
				// A missing class list goes up to OpenConnection's catch, or
				// HandleExceptionBackground's on a retry; anything else, including exceptions
				// rethrown by HandleException, ends the run here as an unknown error.
				if (exception is MissingQuickBooksClassListException)
				{
					throw exception;
				}
				else
				{
					Logger.ErrorException("Exception", exception);
					OnSyncComplete(Status.Error, "Unknown error: " + (exception == null ? null : exception.ToString()));
				}
			}
		}

		/// <summary>
		/// Posts the file id to the server; returns whether any reply object came back.
		/// </summary>
		private static bool SetFileData(FileId fileId)
		{
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "RequestQueue/SetFileData");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			SetFileDataRequest setFileDataRequest = new SetFileDataRequest()
			{
				FileId = Mapper.Map<FileId, FileIdModel>(fileId)
			};
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			return WebRequestHelper.JsonPostProtobuf<FileIdModel>(uri, setFileDataRequest, networkCredential) != null;
		}

		private static DorraNexLimitations GetSyncLimitations(FileId fileId)
		{
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "RequestQueue/GetSyncLimit");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			GetSyncLimitRequest getSyncLimitRequest = new GetSyncLimitRequest()
			{
				FileId = Mapper.Map<FileId, FileIdModel>(fileId)
			};
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			FileIdModel fileIdModel = WebRequestHelper.JsonPostProtobuf<FileIdModel>(uri, getSyncLimitRequest, networkCredential);
			// With no reply the defaults are desktop, 3 years and no budget range.
			return new DorraNexLimitations()
			{
				IsQBDesktop = (fileIdModel != null ? fileIdModel.SyncReqIsQBD : true),
				MaxSyncYearsAllowed = (fileIdModel != null ? fileIdModel.MaxSyncYearsAllowed : 3),
				BudgetSyncLimitRange = (fileIdModel != null ? new DateRange(fileIdModel.BudgetSyncStart, fileIdModel.BudgetSyncEnd, new ReportType?(), new bool?()) : null)
			};
		}

		private static IEnumerable<int> GetOtherFileIds(FileId fileId)
		{
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "RequestQueue/GetOtherFiles");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			GetOtherFileIdsRequest getOtherFileIdsRequest = new GetOtherFileIdsRequest()
			{
				FileId = Mapper.Map<FileId, FileIdModel>(fileId)
			};
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			// A null reply is treated as no other files.
			return WebRequestHelper.JsonPostProtobuf<List<int>>(uri, getOtherFileIdsRequest, networkCredential) ?? new List<int>();
		}

		private static Query GetInitialQuery(bool forceSync)
		{
			// The leading slash makes this path resolve from the server root, replacing any path
			// in ServerUrl; the paths without it resolve relative to ServerUrl.
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "/RequestQueue/SyncStartRequest");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			StartSyncRequest startSyncRequest = new StartSyncRequest()
			{
				FileId = Mapper.Map<FileId, FileIdModel>(_fileId),
				FilePath = _connection.DataSource,
				ForceSync = forceSync,
				DateModified = _connection.GetDataSourceModified()
			};
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			return WebRequestHelper.JsonPostProtobuf<Query>(uri, startSyncRequest, networkCredential);
		}

		private static Query GetNextQuery(Query currentQuery)
		{
			Uri uri = new Uri(new Uri(Settings.Default.ServerUrl), "/RequestQueue/Upload");
			Logger.Trace("Performing web request to: " + (uri == null ? null : uri.ToString()));
			NetworkCredential networkCredential = new NetworkCredential("nouser", "nopass");
			// Posts the processed query object itself; the reply is the next query, or null when
			// the server has no more.
			return WebRequestHelper.ProtobufPostToProtobuf<Query>(uri, currentQuery, true, networkCredential);
		}

		private static string getQueryName(Query query)
		{
			// Replace drops every "Query" in the type name, not just a suffix:
			// GeneralLedgerReportQuery becomes GeneralLedgerReport before spaces are added.
			return query.GetType().Name.Replace("Query", "").PrependSpacesBeforeUppercase();
		}

		private static void ProcessQuery(Query query)
		{
			string queryName = getQueryName(query);
			SyncClientContext.Instance.AddSyncDetail(string.Format("Starting query #{0}, {1}", _queryCompleteCount + 1, queryName));
			// Only general-ledger and financial-report queries get settings from this run before
			// processing; all others run as they are.
			GeneralLedgerReportQuery generalLedgerReportQuery = query as GeneralLedgerReportQuery;
			try
			{
				SyncClientContext.Instance.AddSyncDetail(string.Format("..Get query #{0}, {1} from QuickBooks", _queryCompleteCount + 1, queryName));
				if (generalLedgerReportQuery == null)
				{
					FinancialReportQuery financialReportQuery = query as FinancialReportQuery;
					if (financialReportQuery == null)
					{
						query.ProcessUsing(_connection);
					}
					else
					{
						// The budget range is passed only when IsValidRange accepts it; otherwise
						// the query gets null.
						financialReportQuery.BudgetSyncLimitRange = (_qvSyncLimitations != null && IsValidRange(_qvSyncLimitations.BudgetSyncLimitRange) ? _qvSyncLimitations.BudgetSyncLimitRange : null);
						financialReportQuery.ProcessUsing(_connection);
					}
				}
				else
				{
					generalLedgerReportQuery.fileId = query.FileId;
					// Full-GL mode follows the client setting, which the out-of-memory handler
					// below turns off.
					generalLedgerReportQuery.SyncFullGL = SyncClientSettings.Instance.SyncFullGL;
					generalLedgerReportQuery.MaxSyncYearsAllowed = MaxSyncYears;
					generalLedgerReportQuery.IsQBD = IsFileQBD;
					generalLedgerReportQuery.ProcessUsing(_connection);
				}
			}
			catch (OutOfMemoryException)
			{
				// On out of memory, a general-ledger query is counted as complete with an error
				// message and not rethrown, so the loop still uploads it; full-GL syncing is
				// switched off in SyncClientSettings.Instance for later queries.
				if (generalLedgerReportQuery != null)
				{
					SyncClientSettings.Instance.SyncFullGL = false;
					generalLedgerReportQuery.SyncFullGL = false;
					_queryCompleteCount++;
					OnQueryComplete(_queryCompleteCount, query.RemainingQueries + _queryCompleteCount, string.Format("Completed query #{0} GL with ERROR: Your system ran out of memory syncing the general ledger, please turn off applications and try again.", _queryCompleteCount));
					return;
				}
				// Out of memory in any other query propagates and ends the run in
				// StartSyncInternal's outer catch.
				throw;
			}
			catch (MissingQuickBooksClassListException missingQuickBooksClassListException)
			{
				// Each missing class is logged before the exception is rethrown to
				// StartSyncInternal.
				missingQuickBooksClassListException.MissingClassExceptions.ForEach(new Action<MissingQuickBooksClassException>(x => Logger.Trace(x.Message)));
				throw missingQuickBooksClassListException;
			}
			_queryCompleteCount++;
			// The total is this run's count plus what the server says remains: count 3 with
			// RemainingQueries 5 reports 3 of 8.
			OnQueryComplete(_queryCompleteCount, query.RemainingQueries + _queryCompleteCount, string.Format("....Get query #{0}, {1} from QuickBooks Finished", _queryCompleteCount, queryName));
		}

		private static bool IsValidRange(DateRange dateRange)
		{
			if (dateRange == null)
			{
				return false;
			}
			DateTime dateTime = new DateTime(1999, 12, 31);
			// Both ends must be strictly after the cutoff, so a range starting exactly on it is
			// rejected; a null range is invalid.
			return (dateRange.Start <= dateTime ? false : dateRange.End > dateTime);
		}

		/// <summary>
		/// Only network failures are retried, after a delay on the sync's own thread, so the caller
		/// goes on only once the retry has run. Faults, credential errors and everything else are
		/// rethrown to the caller. The count starts at 0 and fails once it exceeds 10, so up to 11
		/// retries are run.
		/// </summary>
		private static void HandleException(Exception exception, Query query, bool alreadyProcessed, bool forceSync, int tries)
		{
			Logger.Error<Exception>("HandleExceptionBackground", exception);
			if (tries > 10)
			{
				// The caller's outer catch turns this into an Error SyncComplete carrying this
				// message.
				throw new Exception("Unable to send QB query to server after 10 tries", exception);
			}
			// FaultException derives from CommunicationException, so it is tested first; otherwise
			// a fault sent by the service would be retried as a network failure.
			if (exception is FaultException)
			{
				throw exception;
			}
			// && binds tighter than ||, so a WebException is retried only when its inner exception
			// is a SocketException.
			if (exception is EndpointNotFoundException || exception is CommunicationException || exception is TimeoutException || exception is WebException && exception.InnerException is SocketException)
			{
				if (ExceptionChecker.IsInvalidCredentailsException(exception))
				{
					throw exception;
				}
				else
				{
					HandleExceptionBackground(query, alreadyProcessed, forceSync, tries);
				}
			}
			else
			{
				throw exception;
			}
		}

		private static void HandleExceptionBackground(Query query, bool alreadyProcessed, bool forceSync, int tries)
		{
			try
			{
				TimeSpan serviceReconnect = SyncClientSettings.Instance.ServiceReconnect;
				Logger.Trace(string.Format("HandleExceptionBackground(): retrying query in {0}", serviceReconnect));
				OnWeltebexConnectionError("Unable to connect to Weltebex server.");
				// Sleeps on the sync thread for the configured interval, then re-enters
				// StartSyncInternal, so each retry nests one call deeper on the stack.
				Thread.Sleep(serviceReconnect);
				StartSyncInternal(query, alreadyProcessed, forceSync, tries + 1);
			}
			catch (Exception exception)
			{
				// Reached when the nested attempt lets an exception out, such as a missing class
				// list.
				Logger.ErrorException("HandleExceptionBackground", exception);
				OnSyncComplete(Status.Error, string.Concat("Error attempting reconnect: ", exception.Message));
			}
		}

		public static event FileSyncer.QbConnectionObtainedHandler QbConnectionObtained;

		public static event FileSyncer.QueryCompleteHandler QueryComplete;

		public static event FileSyncer.WeltebexConnectionErrorHandler WeltebexConnectionError;

		public static event FileSyncer.SyncCompleteHandler SyncComplete;

		public static event FileSyncer.SyncRequiredHandler SyncRequired;

		public static event FileSyncer.SyncStartingHandler SyncStarting;

		private static void OnSyncStarting()
		{
			// The handler is copied to a local first, as in the raisers below, so an unsubscribe
			// on another thread between the check and the call cannot lead to a null call.
			FileSyncer.SyncStartingHandler syncStartingHandler = FileSyncer.SyncStarting;
			if (syncStartingHandler != null)
			{
				syncStartingHandler();
			}
		}

		private static void OnSyncRequired(int fileId, string filepath)
		{
			FileSyncer.SyncRequiredHandler syncRequiredHandler = FileSyncer.SyncRequired;
			if (syncRequiredHandler != null)
			{
				syncRequiredHandler(fileId, filepath);
			}
		}

		private static void OnQbConnectionObtained(Status status, string message)
		{
			FileSyncer.QbConnectionObtainedHandler qbConnectionObtainedHandler = FileSyncer.QbConnectionObtained;
			if (qbConnectionObtainedHandler != null)
			{
				qbConnectionObtainedHandler(new SyncEventArgs()
				{
					FileId = (_fileId == null ? 0 : _fileId.Id),
					FilePath = (_connection == null ? string.Empty : _connection.DataSource),
					Message = message,
					Status = status
				});
			}
		}

		private static void OnSyncComplete(Status status, string message)
		{
			// Stop runs in finally so the run ends even if a handler throws; handlers still see
			// the file id and data source because Stop clears them only afterward.
			try
			{
				FileSyncer.SyncCompleteHandler syncCompleteHandler = FileSyncer.SyncComplete;
				if (syncCompleteHandler != null)
				{
					syncCompleteHandler(new SyncEventArgs()
					{
						FileId = (_fileId == null ? 0 : _fileId.Id),
						FilePath = (_connection == null ? string.Empty : _connection.DataSource),
						Message = message,
						Status = status
					});
				}
			}
			finally
			{
				Stop();
			}
		}

		private static void OnQueryComplete(int queryCompleteCount, int queryTotal, string message)
		{
			// Without the client form, progress messages go to the trace log instead.
			if (SyncClientContext.Instance.SyncClientForm == null)
			{
				LogManager.GetCurrentClassLogger().Trace(message);
			}
			FileSyncer.QueryCompleteHandler queryCompleteHandler = FileSyncer.QueryComplete;
			if (queryCompleteHandler != null)
			{
				// Status is always Success, even for the general-ledger out-of-memory message;
				// that error is only in the text.
				queryCompleteHandler(new QueryCompleteEventArgs()
				{
					FileId = (_fileId == null ? 0 : _fileId.Id),
					FilePath = (_connection == null ? string.Empty : _connection.DataSource),
					Message = message,
					Status = Status.Success,
					QueriesCompleted = queryCompleteCount,
					TotalQueries = queryTotal
				});
			}
		}

		private static void OnWeltebexConnectionError(string message)
		{
			FileSyncer.WeltebexConnectionErrorHandler weltebexConnectionErrorHandler = FileSyncer.WeltebexConnectionError;
			if (weltebexConnectionErrorHandler != null)
			{
				weltebexConnectionErrorHandler(message);
			}
		}
	}
}
