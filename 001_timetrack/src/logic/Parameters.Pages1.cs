using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Parameters
    {
        public List<string> Months => MonthDto.GetData().Select(m => m.Name).ToList();
    }
}
