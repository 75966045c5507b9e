using System;
using System.Collections.Generic;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>CheckTrackingRequests with ids as text (empty: no approver).</summary>
        public void CheckTrackingRequests(string idGeneral, string type, string idEmployee, bool approved, bool delete, string idEmployeeApproveReject) =>
            CheckTrackingRequests(SharedUtils.GetGuid(idGeneral), type, SharedUtils.GetGuid(idEmployee), approved, delete, SharedUtils.GetGuid(idEmployeeApproveReject));

        /// <summary>Asks for the day of each employee to be recalculated.</summary>
        public void RecalcData(List<Guid> idEmployees, DateTime date, bool fromMovement = false)
        {
            foreach (Guid idEmployee in idEmployees)
                RecalcData(idEmployee, date, fromMovement);
        }
    }
}
