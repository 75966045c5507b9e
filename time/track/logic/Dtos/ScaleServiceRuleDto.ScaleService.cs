using System;

namespace time.track.logic.Dtos
{
    public partial class ScaleServiceRuleDto
    {
        /// <summary>The service scale (ScalesServices) the rule belongs to.</summary>
        public Guid IdScalesServices { get; set; }
    }
}
