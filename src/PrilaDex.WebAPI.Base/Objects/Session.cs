/*
 * Session record that doubles as its own IEqualityComparer. Equals compares all six properties by
 * value, while GetHashCode uses only ObjectGuid, which stays consistent because sessions that are
 * equal under Equals always share ObjectGuid.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Base.Objects
{
    /// <summary>
    /// Obiekt chroniący sesji
    /// </summary>
    public class Session : IEqualityComparer<Session>
    {
        public string ResourceId { get; set; }

        public Guid ObjectGuid { get; set; }

        public Guid AppGuid { get; set; }

        public string ClientName { get; set; }
        public DateTime RegisterTime { get; set; }
        public DateTime ExpireTime { get; set; }

        public bool Equals(Session x, Session y)
        {
            return x.ObjectGuid == y.ObjectGuid && x.AppGuid == y.AppGuid && x.ClientName == y.ClientName && x.RegisterTime == y.RegisterTime && x.ExpireTime == y.ExpireTime && x.ResourceId == y.ResourceId;
        }

        /// <summary>
        /// Hashing ObjectGuid alone means sessions that differ only in times or client land in the
        /// same bucket and are told apart by Equals.
        /// </summary>
        public int GetHashCode(Session session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            return session.ObjectGuid.GetHashCode();
        }
    }
}
