/*
 * Supplies the options for ContingentDto.CalcValues: GetData returns a one-item list whose code 0
 * is named by Resx.Fixed.
 */
using System.Collections.Generic;
using time.track.resources.Resources.Localization;

namespace time.track.logic.Dtos
{
    public class ContingentCalcValuesDto
    {
        public int CalcValues { get; set; }
        public string Name { get; set; }
        public static List<ContingentCalcValuesDto> GetData()
        {
            // A new list is built on each call, and the name is read from Resx at that moment.
            return new List<ContingentCalcValuesDto> { new ContingentCalcValuesDto { CalcValues = 0, Name = Resx.Fixed } };
        }
    }
}
