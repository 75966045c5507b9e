/*
 * Lists the four fixed sport access zone types with ids 1 to 4 and hard-coded names.
 */
using System.Collections.Generic;

namespace time.track.logic.Dtos
{
    public class SportAccessZoneTypeDto
    {
        public int Id { get; set; }
        /// <summary>
        /// Name has no default, so it stays null until it is set.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns a new list on each call. These names are fixed strings rather than Resx lookups,
        /// so they stay the same in every culture.
        /// </summary>
        public static List<SportAccessZoneTypeDto> GetData()
        {
            List<SportAccessZoneTypeDto> data = new()
            {
                new SportAccessZoneTypeDto()
                {
                    Id = 1,
                    Name = "Turmas"
                },
                new SportAccessZoneTypeDto()
                {
                    Id = 2,
                    Name = "Aulas"
                },
                new SportAccessZoneTypeDto()
                {
                    Id = 3,
                    Name = "Preço"
                },
                new SportAccessZoneTypeDto()
                {
                    Id = 4,
                    Name = "Entradas"
                },

            };

            return data;
        }
    }
}
