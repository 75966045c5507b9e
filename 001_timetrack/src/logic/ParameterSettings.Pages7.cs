namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public string PortalPasswordRegex { get; set; } = "";
        public string SmtpServer { get; set; } = "";
        public int SmtpPort { get; set; } = 25;
        public bool SmtpSsl { get; set; }
        public bool SmtpUseCredentials { get; set; }
        public string SmtpLogin { get; set; } = "";
        public string SmtpPassword { get; set; } = "";
        public int SmtpTimeout { get; set; } = 100;
        public string SmtpEmail { get; set; } = "";
        public string SmtpName { get; set; } = "";
        public bool SendEmailsInHtml { get; set; }
    }
}
