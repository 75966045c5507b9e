
namespace time.track.logic.Dtos
{
    public partial class UserDto
    {
        /// <summary>The user works in (and sees) every sector, not only those linked in UsersSectors.</summary>
        public bool AllSectorsAvailable { get; set; }
        /// <summary>The page adding sector movements lists every sector for this user.</summary>
        public bool ShowAllSectorOnSectorsAddMovements { get; set; }
        /// <summary>The user's employee is left out of the employees of the page adding sector movements.</summary>
        public bool NotAppearOnSectorsAddMovements { get; set; }
    }
}
