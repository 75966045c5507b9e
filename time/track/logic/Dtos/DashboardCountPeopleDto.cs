/*
 * Carries one people-counting dashboard row: zone and device names, the registration time, entry
 * and exit counts, NumberEntryExit and MovimentTypeImg.
 */
using System;

namespace time.track.logic.Dtos
{
    public class DashboardCountPeopleDto
    {
        /// <summary>
        /// Each of the three ids defaults to a new random Guid, so an instance whose ids are never
        /// assigned does not carry Guid.Empty.
        /// </summary>
        public Guid IdCountPeople { get; set; } = Guid.NewGuid();
        public Guid IdDevices { get; set; } = Guid.NewGuid();
        public Guid IdAccessZones { get; set; } = Guid.NewGuid();
        public string? Zone { get; set; }
        public string? Device { get; set; }
        public DateTime RegisterDate { get; set; }
        public int EntryValue { get; set; }
        public int ExitValue { get; set; }
        public int NumberEntryExit { get; set; }
        public int MovimentTypeImg { get; set; }
    }
}
