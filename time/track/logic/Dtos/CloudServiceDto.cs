/*
 * Configures a scheduled job tied to a cloud service type. It holds the API URL and company code,
 * an SQL Server instance, database, login and password, whether all employees are covered, how
 * many days back it looks, and when it runs next. Time-of-day values sit in DateTime fields
 * (TimeDateTime, TimeToRepeatDateTime, RepeatDurationDateTime) beside the DaysToRepeat string and
 * the Repeat count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CloudService")]
    public class CloudServiceDto
    {
        [Key]
        public Guid IdCloudService { get; set; }
        /// <summary>
        /// Active is an int rather than a bool, unlike AllEmployees and RepeatTime.
        /// </summary>
        public int Active { get; set; }
        public bool AllEmployees { get; set; }
        public string ApiUrl { get; set; }
        public string CompanyCode { get; set; }
        public DateTime Date { get; set; }
        public string DaysToRepeat { get; set; }
        public string FileName { get; set; }
        public Guid IdCloudServiceType { get; set; }
        public string Name { get; set; }
        public DateTime NextRun { get; set; }
        public int NumberDaysBack { get; set; }
        public bool OnlyFromLastExport { get; set; }
        public int Repeat { get; set; }
        public DateTime RepeatDurationDateTime { get; set; }
        public bool RepeatTime { get; set; }
        public string SqlDatabase { get; set; }
        public string SqlInstance { get; set; }
        public string SqlLogin { get; set; }
        public string SqlPass { get; set; }
        public DateTime TimeDateTime { get; set; }
        public DateTime TimeToRepeatDateTime { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
