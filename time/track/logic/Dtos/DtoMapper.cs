using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace time.track.logic.Dtos
{
    /// <summary>Copies between a global extra-hour type and its override for one country, field by field of the same name.</summary>
    public static class DtoMapper
    {
        private static T Copy<T>(object source) =>
            JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));

        public static TypeExtraHourByCountryDto ToTypeExtraHourByCountryDto(TypeExtraHourDto dto, Guid idCountry)
        {
            var byCountry = Copy<TypeExtraHourByCountryDto>(dto);
            byCountry.IdCountry = idCountry;
            return byCountry;
        }

        public static List<TypeExtraHourDto> ToTypeExtraHourDtoList(List<TypeExtraHourByCountryDto> list) => list.Select(Copy<TypeExtraHourDto>).ToList();
    }
}
