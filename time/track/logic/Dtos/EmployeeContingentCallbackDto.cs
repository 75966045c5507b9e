/*
 * Holds a contingent identifier with the start and end dates of its period.
 */
using System;

namespace time.track.logic.Dtos
{
    public class EmployeeContingentCallbackDto
    {
        public Guid ContingentId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
