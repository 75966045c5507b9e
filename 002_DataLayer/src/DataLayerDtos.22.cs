using System;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool AddAuthenticationPathDto(AuthenticationPathDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAuthenticationPathDto(AuthenticationPathDto dto) => GenericRepository.Update(dto);
        public AuthenticationPathDto GetAuthenticationPathDto(Guid id) => GenericRepository.Get<AuthenticationPathDto>(id);
    }
}
