namespace time.track.logic.Dtos
{
    public class GenericDto
    {
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
