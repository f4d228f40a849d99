/*
 * Contract for objects that record Quickbooks request timings with info strings and summarise them
 * as one string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
    public interface IPerformMultipleClientRequests
    {
        IList<TimeSpan> QuickbooksTimes { get; set; }
        IList<string> QuickbooksTimesInfo { get; set; }

        string GetQuickbooksTimesInfo();
    }
}
