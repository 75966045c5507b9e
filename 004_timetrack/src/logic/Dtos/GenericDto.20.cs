using System;

namespace time.track.logic.Dtos
{
    /// <summary>The item's id, where the list is of rows named by a Guid (movement and vacation types).</summary>
    public partial class GenericDto
    {
        public Guid Id { get; set; }
    }
}
