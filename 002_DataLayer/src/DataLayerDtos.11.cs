using System;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool AddStatisticDto(StatisticDto dto) => GenericRepository.Insert(dto);

        /// <summary>The last statistics computed on the day (by their creation time); null when none.</summary>
        public StatisticDto GetStatisticListDtoByDate(DateTime date) =>
            GenericRepository.QueryCustom<StatisticDto>($@"
                SET DATEFORMAT ymd;
                SELECT TOP 1 * FROM {Table<StatisticDto>()}
                WHERE deletedAt IS NULL AND createdAt >= @Start AND createdAt < @End
                ORDER BY createdAt DESC", new { Start = date.Date, End = date.Date.AddDays(1) }).FirstOrDefault();
    }
}
