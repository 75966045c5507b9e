/*
 * Pairs a display string of approver names with a flag saying whether approval was given. It has
 * no table attribute.
 */
namespace time.track.logic.Dtos
{
    public class ApprovalInfoDto
    {
        public string ApprovedByNames { get; set; }
        public bool HasApproved { get; set; }
    }
}
