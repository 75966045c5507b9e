namespace time.track.logic.Dtos
{
    public class ParticipantViewModel
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        /// <summary>
        /// Only a flag; nothing in this class enforces it.
        /// </summary>
        public bool IsAdmin { get; set; } // Indica se o participante é um administrador
    }
}
