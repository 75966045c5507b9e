using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>The alert types for a combo box, by name: a name that is a resource is shown in the user's language.</summary>
        public List<GenericDto> GetTranslatedAlertsTypeComboSource(List<GenericDto> alertsTypes) =>
            (alertsTypes ?? new List<GenericDto>())
                .Select(t => new GenericDto { Name = Resx.ResourceManager.GetString(t.Name) ?? t.Name, Number = t.Number, Value = t.Value })
                .OrderBy(t => t.Name).ToList();
    }
}
