namespace time.track.logic.Dtos
{
    public class UserViewModel
    {
        /// <summary>
        /// The id is kept as a string, not a Guid, in line with the other chat view models.
        /// </summary>
        public string? Id { get; set; }
        public string? Name { get; set; }
    }
}
