/*
 * Adds Name and Number to GenericDto, beside its Value and Id.
 */
namespace time.track.logic.Dtos
{
    public partial class GenericDto
    {
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
