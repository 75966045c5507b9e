using System;

namespace time.track.logic.Dtos
{
    public class NewTypeDto
    {
        public Guid IdNewsType { get; set; }
    }
}
