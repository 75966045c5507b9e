/*
 * Wraps an operation's outcome: success flag, payload, error message and error type.
 */
using time.track.utils.Enums;

namespace time.track.logic.Dtos
{
    public class ResultDto<T>
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
        public T? Data { get; set; }
        public ErrorType ErrorType { get; set; }
    }
}
