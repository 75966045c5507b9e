using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Parameters
    {
        /// <summary>Month names in the portal's language, January first.</summary>
        public List<string> Months => MonthDto.GetData().Select(x => x.Name).ToList();
    }
}
