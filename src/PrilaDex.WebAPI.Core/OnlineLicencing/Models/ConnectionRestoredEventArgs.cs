/*
 * Event data for a restored connection: a settable full-reset flag and the affected resource
 * strings.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Models
{
    public class ConnectionRestoredEventArgs : EventArgs
    {
        public bool IsFullReset { get; set; }
        public IEnumerable<string> AffectedResources { get; set; }
    }
}
