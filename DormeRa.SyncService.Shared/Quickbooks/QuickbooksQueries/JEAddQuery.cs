/*
 * Sends journal entries to QuickBooks as one JournalEntryAddRq request per entry and records a
 * success or error status for each. Process checks that the connection is a QbIConnection and
 * resets Statuses. For each model in Jes it builds the request with GetQbxmlForJE and passes it to
 * the session. GetDetailsAfterSync then reads Jes and Statuses to report the entry ids and the
 * failures. The shared GetQbxml path is not used; it throws.
 */
namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Linq;

	using MelreNex.CyleBex.Shared.Reporting;

	using DormeRa.SyncClient.ExternalConnections;
	using DormeRa.SyncClient.QuickBooks;
	using DormeRa.SyncService.Shared.Quickbooks.Utility;
	using DormeRa.SyncService.Shared.Utility;

	[DataContract]
	public class JEAddQuery : QuickbooksQuery
	{
		/// <summary>
		/// Serializable input for one journal entry: its id, date, optional reference number, and
		/// the debit and credit lines to post.
		/// </summary>
		[DataContract]
		public class JEAddQueryModel
		{
			[DataMember(Order = 1)]
			public Guid JeGuidId { get; set; }

			[DataMember(Order = 2)]
			public DateTime TransactionDate { get; set; }

			[DataMember(Order = 3)]
			public IList<JournalLine> DebitLines { get; set; }

			[DataMember(Order = 4)]
			public IList<JournalLine> CreditLines { get; set; }

			[DataMember(Order = 5)]
			public int StatusId { get; set; }

			[DataMember(Order = 6)]
			public string ReferenceNumber { get; set; }

			[DataContract]
			public class JournalLine
			{
				[DataMember(Order = 1)]
				public string AccountListId { get; set; }
				[DataMember(Order = 2)]
				public decimal Amount { get; set; }
				[DataMember(Order = 3)]
				public string Memo { get; set; }
				[DataMember(Order = 4)]
				public string EntityListId { get; set; }
				[DataMember(Order = 5)]
				public string ClassListID { get; set; }
			}
		}

		/// <summary>
		/// Entries to add; when null, Process sends nothing and leaves Statuses empty.
		/// </summary>
		[DataMember(Order = 1)]
		public IList<JEAddQueryModel> Jes { get; set; }
		
		/// <summary>
		/// Per-entry outcomes filled by Process in the order of Jes; an entry that hit a non-QBXML
		/// error gets no status, and neither does any entry after it.
		/// </summary>
		[DataMember(Order = 2)]
		public List<JESetStatusModel> Statuses { get; set; }

		public override bool ProcessByScheduler => false;

		public override IList<FileType> ValidFileTypes => new List<FileType> { FileType.Quickbooks, FileType.QuickBooksByClass};

		public override string GetDetailsAfterSync()
		{
			var ids = string.Empty;
			var errors = string.Empty;
			if (Jes != null)
			{
				// Each id gets a leading space, so two entries give " id1 id2"; failure texts are
				// joined with no separator, each as "ID:<guid> <error>".
				ids = Jes.Aggregate(ids, (current, je) => current + " " + je.JeGuidId);
				errors = Statuses.Where(x => !x.Success).Aggregate(errors, (current, stat) => current + ("ID:" + stat.JEItemId + " " + stat.Error));
			}
			var jesCount = Jes == null ? 0 : Jes.Count;
			var noErrors = "Finished adding " + jesCount + " JE Ids:" + ids;
			var withErrors = "Errors: " + errors;
			// With one of two entries failing, the result reads "Finished adding 2 JE Ids: id1
			// id2Errors: ID:id2 JournalEntryAddQuery QBXML error: ...".
			return errors.IsEmpty()
				? noErrors
				: noErrors + withErrors;
		}

		protected override void Process(IConnection connection)
		{
			var qbConnection = connection as QbIConnection;
			if (qbConnection == null)
			{
				throw new StrongTypingException("Unable to use non-QbIConnection for qb queries: " + connection);
			}

			// Statuses is replaced on every run, so outcomes from an earlier run are dropped even
			// when Jes is null.
			Statuses = new List<JESetStatusModel>();
			if (Jes == null)
			{
				return;
			}

			foreach (var je in Jes)
			{
				var query = GetQbxmlForJE(je);
				try
				{
					// Each entry is sent as its own request, so one rejected entry leaves the
					// requests for the other entries unaffected.
					qbConnection.QbSession.ProcessRequest(query, 1);
					Statuses.Add(new JESetStatusModel { JEItemId = je.JeGuidId, Success = true });
				}
				catch (Exception e)
				{
					var message = e.Message;
					// Only failures whose message contains "QBXML Error" are recorded and skipped;
					// any other exception is rethrown, ending the loop with the remaining entries
					// unsent.
					if (message.Contains("QBXML Error"))
					{
						Statuses.Add(new JESetStatusModel { JEItemId = je.JeGuidId, Error = "JournalEntryAddQuery QBXML error: " + message });
					}
					else
					{
						throw;
					}
				}
			}
		}

		protected override Qbxml GetQbxml()
		{
			throw new NotSupportedException("Journal entries are built per entry with GetQbxmlForJE.");
		}

		/// <summary>
		/// Builds JournalEntryAdd with TxnDate and an optional RefNumber, then every debit line
		/// followed by every credit line. Optional values that are null or empty are left out
		/// rather than written as empty elements. A null line list adds no lines.
		/// </summary>
		public Qbxml GetQbxmlForJE(JEAddQueryModel journalEntryAddModel)
		{
			var request = new XElement("JournalEntryAddRq");
			var journal = new XElement("JournalEntryAdd");
			journal.Add(new XElement("TxnDate", journalEntryAddModel.TransactionDate.ToString(DateOnlyFormat)));

			if (!string.IsNullOrEmpty(journalEntryAddModel.ReferenceNumber))
			{
				journal.Add(new XElement("RefNumber", journalEntryAddModel.ReferenceNumber));
			}

			if (journalEntryAddModel.DebitLines != null)
			{
				foreach (var journalLineDebit in journalEntryAddModel.DebitLines)
				{
					var element = new XElement("JournalDebitLine");
					if (!string.IsNullOrEmpty(journalLineDebit.AccountListId))
					{
						element.Add(new XElement("AccountRef", new XElement("ListID", journalLineDebit.AccountListId)));
					}

					// Decimal content is written through XmlConvert, so 125.50m becomes "125.50"
					// whatever the current culture.
					element.Add(new XElement("Amount", journalLineDebit.Amount));
					if (!string.IsNullOrEmpty(journalLineDebit.Memo))
					{
						element.Add(new XElement("Memo", journalLineDebit.Memo));
					}

					if (!string.IsNullOrEmpty(journalLineDebit.EntityListId))
					{
						element.Add(new XElement("EntityRef", new XElement("ListID", journalLineDebit.EntityListId)));
					}

					if (!string.IsNullOrEmpty(journalLineDebit.ClassListID))
					{
						element.Add(new XElement("ClassRef", new XElement("ListID", journalLineDebit.ClassListID)));
					}
					journal.Add(element);
				}
			}

			if (journalEntryAddModel.CreditLines != null)
			{
				foreach (var journalLineCredit in journalEntryAddModel.CreditLines)
				{
					var element = new XElement("JournalCreditLine");
					if (!string.IsNullOrEmpty(journalLineCredit.AccountListId))
					{
						element.Add(new XElement("AccountRef", new XElement("ListID", journalLineCredit.AccountListId)));
					}
					element.Add(new XElement("Amount", journalLineCredit.Amount));

					if (!string.IsNullOrEmpty(journalLineCredit.Memo))
					{
						element.Add(new XElement("Memo", journalLineCredit.Memo));
					}

					if (!string.IsNullOrEmpty(journalLineCredit.EntityListId))
					{
						element.Add(new XElement("EntityRef", new XElement("ListID", journalLineCredit.EntityListId)));
					}
					
					if (!string.IsNullOrEmpty(journalLineCredit.ClassListID))
					{
						element.Add(new XElement("ClassRef", new XElement("ListID", journalLineCredit.ClassListID)));
					}

					journal.Add(element);
				}
			}

			request.Add(journal);

			return new Qbxml(new[] { request });
		}

		[DataContract]
		public class JESetStatusModel
		{
			[DataMember(Order = 1)]
			public Guid JEItemId { get; set; }

			[DataMember(Order = 2)]
			public bool Success { get; set; }

			[DataMember(Order = 3)]
			public string Error { get; set; }
		}
	}
}
