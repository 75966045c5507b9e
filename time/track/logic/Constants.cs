namespace time.track.logic
{
    public static class Constants
    {
        /// <summary>How a vacation's period is given (VacationDto.IntervalType).</summary>
        public enum intervalTypes
        {
            Days,
            Custom
        }
    }
}
