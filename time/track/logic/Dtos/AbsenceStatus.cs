/*
 * Absence states; only pending approval is defined.
 */
namespace time.track.logic.Dtos
{
    public enum AbsenceStatus
    {
        PendingApproval
    }
}
