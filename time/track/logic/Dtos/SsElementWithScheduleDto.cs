using System;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// A schedule sequence element with its schedule; the ids and Number read and write through SsElement.
    /// </summary>
    public class SsElementWithScheduleDto
    {
        public SsElementDto SsElement { get; set; } = new SsElementDto();
        public ScheduleDto Schedule { get; set; }

        public Guid IdSsElement
        {
            get { return SsElement.IdSsElement; }
            set { SsElement.IdSsElement = value; }
        }
        public Guid IdScheduleSequence
        {
            get { return SsElement.IdScheduleSequence; }
            set { SsElement.IdScheduleSequence = value; }
        }
        public Guid IdSchedule
        {
            get { return SsElement.IdSchedule; }
            set { SsElement.IdSchedule = value; }
        }
        public int Number
        {
            get { return SsElement.Number; }
            set { SsElement.Number = value; }
        }
    }
}
