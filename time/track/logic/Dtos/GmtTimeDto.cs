/*
 * Provides the fixed list of time zones that a user can pick from, each pairing an identifier with
 * a label that shows its UTC offset and the places it covers. GmtTimeDto is both the item type and
 * the source of the list: GetData builds a new list of new instances on each call, with no state
 * shared between calls. A caller shows Name to the user and keeps Id as the chosen value. Nothing
 * in the list reads the clock or the platform's zone data, so the labels and their order change
 * only when the code does.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// Plain data holder with two string properties and one static factory. It has no constructor
    /// logic and no validation, so an instance made outside GetData can hold any Id and Name,
    /// including ones not in the list.
    /// </summary>
    public class GmtTimeDto
    {
        /// <summary>
        /// Id is the member marked as the key because it is the only value that tells entries
        /// apart. In GetData no two entries share an Id, but several share the same offset text:
        /// "Mountain Standard Time", "Mexico Standard Time 2" and "US Mountain Standard Time" all
        /// show GMT-07:00. A lookup by offset alone can therefore match more than one entry. Both
        /// properties default to string.Empty, so a fresh instance never holds null.
        /// </summary>
        [Key]
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// Name is free text in the form "(GMT±hh:mm) places". The offset is not always a whole
        /// hour: "(GMT+05:45) Kathmandu" means 5 × 60 + 45 = 345 minutes, and "(GMT-03:30)" means
        /// -210 minutes. The two zero-offset entries are written as "(GMT)" with no sign or digits.
        /// Any code that reads the offset back out of Name must handle all three forms, or it will
        /// fail on those entries.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Each Id is passed around as a system time zone identifier, so it must match the
        /// platform's registry names exactly; the Name is display text only.
        /// </summary>
        public static List<GmtTimeDto> GetData()
        {
            // Entries are ordered by the offset shown in Name, west to east, and the list is
            // rebuilt on every call. The offset in Name is fixed text and does not follow daylight
            // saving changes.
            List<GmtTimeDto> data = new()
            {
                new GmtTimeDto()
                {
                    // The first entry holds the lowest offset in the list, GMT-12:00, and the last
                    // holds the highest, GMT+13:00. This puts the whole range between -720 and
                    // +780 minutes. Entries with the same offset are not sorted by name. For
                    // example, Eastern, US Eastern and SA Pacific keep the order they are written
                    // in. Any new entry has to be placed by hand, next to its offset, to keep the
                    // order that a dropdown built from this list shows.
                    Id = "Dateline Standard Time",
                    Name = "(GMT-12:00) International Date Line West"
                },
                 new GmtTimeDto()
                {
                    Id = "Samoa Standard Time",
                    Name = "(GMT-11:00) Midway Island, Samoa"
                },
                  new GmtTimeDto()
                {
                    Id = "Hawaiian Standard Time",
                    Name = "(GMT-10:00) Hawaii"
                },
                   new GmtTimeDto()
                {
                    Id = "Alaskan Standard Time",
                    Name = "(GMT-09:00) Alaska"
                },
                    new GmtTimeDto()
                {
                    Id = "Pacific Standard Time",
                    Name = "(GMT-08:00) Pacific Time (US and Canada); Tijuana"
                },
                     new GmtTimeDto()
                {
                    Id = "Mountain Standard Time",
                    Name = "(GMT-07:00) Mountain Time (US and Canada)"
                },
                      new GmtTimeDto()
                {
                    Id = "Mexico Standard Time 2",
                    Name = "(GMT-07:00) Chihuahua, La Paz, Mazatlan"
                },
                       new GmtTimeDto()
                {
                    Id = "US Mountain Standard Time",
                    Name = "(GMT-07:00) Arizona"
                },
                        new GmtTimeDto()
                {
                    Id = "Central Standard Time",
                    Name = "(GMT-06:00) Central Time (US and Canada"
                },
                         new GmtTimeDto()
                {
                    Id = "Canada Central Standard Time",
                    Name = "(GMT-06:00) Saskatchewan"
                },
                          new GmtTimeDto()
                {
                    Id = "Mexico Standard Time",
                    Name = "(GMT-06:00) Guadalajara, Mexico City, Monterrey"
                },
                           new GmtTimeDto()
                {
                    Id = "Central America Standard Time",
                    Name = "(GMT-06:00) Central America"
                },
                            new GmtTimeDto()
                {
                    Id = "Eastern Standard Time",
                    Name = "(GMT-05:00) Eastern Time (US and Canada)"
                },
                             new GmtTimeDto()
                {
                    Id = "US Eastern Standard Time",
                    Name = "(GMT-05:00) Indiana (East)"
                },
                              new GmtTimeDto()
                {
                    Id = "SA Pacific Standard Time",
                    Name = "(GMT-05:00) Bogota, Lima, Quito"
                },
                               new GmtTimeDto()
                {
                    Id = "Atlantic Standard Time",
                    Name = "(GMT-04:00) Atlantic Time (Canada)"
                },
                                new GmtTimeDto()
                {
                    Id = "SA Western Standard Time",
                    Name = "(GMT-04:00) Caracas, La Paz"
                },
                                 new GmtTimeDto()
                {
                    Id = "Pacific SA Standard Time",
                    Name = "(GMT-04:00) Santiago"
                },
                                  new GmtTimeDto()
                {
                    Id = "Newfoundland Standard Time",
                    Name = "(GMT-03:30) Newfoundland and Labrador"
                },
                                   new GmtTimeDto()
                {
                    Id = "E. South America Standard Time",
                    Name = "(GMT-03:00) Brasilia"
                },
                                    new GmtTimeDto()
                {
                    Id = "SA Eastern Standard Time",
                    Name = "(GMT-03:00) Buenos Aires, Georgetown"
                },
                                     new GmtTimeDto()
                {
                    Id = "Greenland Standard Time",
                    Name = "(GMT-03:00) Greenland"
                },
                                      new GmtTimeDto()
                {
                    Id = "Mid-Atlantic Standard Time",
                    Name = "(GMT-02:00) Mid-Atlantic"
                },
                                       new GmtTimeDto()
                {
                    Id = "Azores Standard Time",
                    Name = "(GMT-01:00) Azores"
                },
                                        new GmtTimeDto()
                {
                    Id = "Cape Verde Standard Time",
                    Name = "(GMT-01:00) Cape Verde Islands"
                },
                                         new GmtTimeDto()
                {
                    Id = "GMT Standard Time",
                    Name = "(GMT) Greenwich Mean Time: Dublin, Edinburgh, Lisbon, London"
                },
                                          new GmtTimeDto()
                {
                    Id = "Greenwich Standard Time",
                    Name = "(GMT) Casablanca, Monrovia"
                },
                                           new GmtTimeDto()
                {
                    Id = "Central Europe Standard Time",
                    Name = "(GMT+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague"
                },
                                            new GmtTimeDto()
                {
                    Id = "Central European Standard Time",
                    Name = "(GMT+01:00) Sarajevo, Skopje, Warsaw, Zagreb"
                },
                                             new GmtTimeDto()
                {
                    Id = "Romance Standard Time",
                    Name = "(GMT+01:00) Brussels, Copenhagen, Madrid, Paris"
                },
                                              new GmtTimeDto()
                {
                    Id = "W. Europe Standard Time",
                    Name = "(GMT+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna"
                },
                                               new GmtTimeDto()
                {
                    Id = "W. Central Africa Standard Time",
                    Name = "(GMT+01:00) West Central Africa"
                },
                                                new GmtTimeDto()
                {
                    Id = "E. Europe Standard Time",
                    Name = "(GMT+02:00) Bucharest"
                },
                                                 new GmtTimeDto()
                {
                    Id = "Egypt Standard Time",
                    Name = "(GMT+02:00) Cairo"
                },
                                                  new GmtTimeDto()
                {
                    Id = "FLE Standard Time",
                    Name = "(GMT+02:00) Helsinki, Kiev, Riga, Sofia, Tallinn, Vilnius"
                },
                                                   new GmtTimeDto()
                {
                    Id = "GTB Standard Time",
                    Name = "(GMT+02:00) Athens, Istanbul, Minsk"
                },
                                                    new GmtTimeDto()
                {
                    Id = "Israel Standard Time",
                    Name = "(GMT+02:00) Jerusalem"
                },
                                                     new GmtTimeDto()
                {
                    Id = "South Africa Standard Time",
                    Name = "(GMT+02:00) Harare, Pretoria"
                },
                                                      new GmtTimeDto()
                {
                    Id = "Russian Standard Time",
                    Name = "(GMT+03:00) Moscow, St. Petersburg, Volgograd"
                },
                                                       new GmtTimeDto()
                {
                    Id = "Arab Standard Time",
                    Name = "(GMT+03:00) Kuwait, Riyadh"
                },
                                                        new GmtTimeDto()
                {
                    Id = "E. Africa Standard Time",
                    Name = "(GMT+03:00) Nairobi"
                },
                                                         new GmtTimeDto()
                {
                    Id = "Arabic Standard Time",
                    Name = "(GMT+03:00) Baghdad"
                },
                                                          new GmtTimeDto()
                {
                    Id = "Iran Standard Time",
                    Name = "(GMT+03:30) Tehran"
                },
                                                           new GmtTimeDto()
                {
                    Id = "Arabian Standard Time",
                    Name = "(GMT+04:00) Abu Dhabi, Muscat"
                },
                                                            new GmtTimeDto()
                {
                    Id = "Caucasus Standard Time",
                    Name = "(GMT+04:00) Baku, Tbilisi, Yerevan"
                },
                                                             new GmtTimeDto()
                {
                    Id = "Afghanistan Standard Time",
                    Name = "(GMT+04:30) Kabul"
                },
                                                              new GmtTimeDto()
                {
                    Id = "Ekaterinburg Standard Time",
                    Name = "(GMT+05:00) Ekaterinburg"
                },
                                                               new GmtTimeDto()
                {
                    Id = "West Asia Standard Time",
                    Name = "(GMT+05:00) Islamabad, Karachi, Tashkent"
                },
                                                                new GmtTimeDto()
                {
                    Id = "India Standard Time",
                    Name = "(GMT+05:30) Chennai, Kolkata, Mumbai, New Delhi"
                },
                                                                 new GmtTimeDto()
                {
                    Id = "Nepal Standard Time",
                    Name = "(GMT+05:45) Kathmandu"
                },
                                                                  new GmtTimeDto()
                {
                    Id = "Central Asia Standard Time",
                    Name = "(GMT+06:00) Astana, Dhaka"
                },
                                                                   new GmtTimeDto()
                {
                    Id = "Sri Lanka Standard Time",
                    Name = "(GMT+06:00) Sri Jayawardenepura"
                },
                                                                    new GmtTimeDto()
                {
                    Id = "N. Central Asia Standard Time",
                    Name = "(GMT+06:00) Almaty, Novosibirsk"
                },
                                                                     new GmtTimeDto()
                {
                    Id = "Myanmar Standard Time",
                    Name = "(GMT+06:30) Yangon Rangoon"
                },
                                                                      new GmtTimeDto()
                {
                    Id = "SE Asia Standard Time",
                    Name = "(GMT+07:00) Bangkok, Hanoi, Jakarta"
                },
                                                                       new GmtTimeDto()
                {
                    Id = "North Asia Standard Time",
                    Name = "(GMT+07:00) Krasnoyarsk"
                },
                                                                        new GmtTimeDto()
                {
                    Id = "China Standard Time",
                    Name = "(GMT+08:00) Beijing, Chongqing, Hong Kong SAR, Urumqi"
                },
                                                                         new GmtTimeDto()
                {
                    Id = "Singapore Standard Time",
                    Name = "(GMT+08:00) Kuala Lumpur, Singapore"
                },
                                                                          new GmtTimeDto()
                {
                    Id = "Taipei Standard Time",
                    Name = "(GMT+08:00) Taipei"
                },
                                                                           new GmtTimeDto()
                {
                    Id = "W. Australia Standard Time",
                    Name = "(GMT+08:00) Perth"
                },
                                                                            new GmtTimeDto()
                {
                    Id = "North Asia East Standard Time",
                    Name = "(GMT+08:00) Irkutsk, Ulaanbaatar"
                },
                                                                             new GmtTimeDto()
                {
                    Id = "Korea Standard Time",
                    Name = "(GMT+09:00) Seoul"
                },
                                                                              new GmtTimeDto()
                {
                    Id = "Tokyo Standard Time",
                    Name = "(GMT+09:00) Osaka, Sapporo, Tokyo"
                },
                                                                               new GmtTimeDto()
                {
                    Id = "Yakutsk Standard Time",
                    Name = "(GMT+09:00) Yakutsk"
                },
                                                                                new GmtTimeDto()
                {
                    Id = "AUS Central Standard Time",
                    Name = "(GMT+09:30) Darwin"
                },
                                                                                 new GmtTimeDto()
                {
                    Id = "Cen. Australia Standard Time",
                    Name = "(GMT+09:30) Adelaide"
                },
                                                                                  new GmtTimeDto()
                {
                    Id = "AUS Eastern Standard Time",
                    Name = "(GMT+10:00) Canberra, Melbourne, Sydney"
                },
                                                                                   new GmtTimeDto()
                {
                    Id = "E. Australia Standard Time",
                    Name = "(GMT+10:00) Brisbane"
                },
                                                                                    new GmtTimeDto()
                {
                    Id = "Tasmania Standard Time",
                    Name = "(GMT+10:00) Hobart"
                },
                                                                                     new GmtTimeDto()
                {
                    Id = "Vladivostok Standard Time",
                    Name = "(GMT+10:00) Vladivostok"
                },
                                                                                      new GmtTimeDto()
                {
                    Id = "West Pacific Standard Time",
                    Name = "(GMT+10:00) Guam, Port Moresby"
                },
                                                                                       new GmtTimeDto()
                {
                    Id = "Central Pacific Standard Time",
                    Name = "(GMT+11:00) Magadan, Solomon Islands, New Caledonia"
                },
                                                                                        new GmtTimeDto()
                {
                    Id = "Fiji Standard Time",
                    Name = "(GMT+12:00) Fiji Islands, Kamchatka, Marshall Islands"
                },
                                                                                         new GmtTimeDto()
                {
                    Id = "New Zealand Standard Time",
                    Name = "(GMT+12:00) Auckland, Wellington"
                },
                                                                                          new GmtTimeDto()
                {
                    Id = "Tonga Standard Time",
                    Name = "(GMT+13:00) Nuku'alofa"
                },

            };

            // Each call returns a newly allocated list and new objects. A caller may therefore
            // sort it, filter it, or edit an item without affecting any other caller or later
            // calls. The cost is that the full list is rebuilt on every call. Finding an entry by
            // Id is a linear scan with an exact, case-sensitive string match unless the caller
            // chooses another comparer, and an Id that is not in the list simply finds nothing
            // rather than throwing.
            return data;
        }
    }
}
