using System;

namespace time.track.logic.Dtos
{
    public partial class GenericDto
    {
        /// <summary>The item's value as text: an alert type's id, an e-mail template placeholder's meaning.</summary>
        public string Value { get; set; }

        public Guid Id { get; set; }
    }
}
