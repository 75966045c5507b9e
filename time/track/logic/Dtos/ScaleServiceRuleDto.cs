/*
 * Maps the ScalesServicesRules table; the other part of this partial class adds IdScalesServices.
 * A rule refers to IdScalesRules and holds two restriction strings, whose format is not checked
 * here, and two colours stored as HTML strings, each exposed through a NotMapped Color property
 * converted by ColorTranslator.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("ScalesServicesRules")]
    public partial class ScaleServiceRuleDto
    {
        [Key]
        public Guid IdScalesServicesRules { get; set; }
        public string BackColor { get; set; }
        [NotMapped]
        public System.Drawing.Color BackColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(BackColor ?? ""); }
            set { BackColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public Guid IdScalesRules { get; set; }
        public string Restriction1 { get; set; }
        public string Restriction2 { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public System.Drawing.Color TextColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(TextColor ?? ""); }
            set { TextColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
