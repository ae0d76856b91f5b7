using System.Security;
using BackupClientEngineControlLib;

namespace ALVONO
{
    /// <summary>
    /// A job's e-mail notification settings, as the engine's settings script keeps them.
    /// </summary>
    public class EmailNotificationSettings
    {
        public bool SendEmailNotifications { get; set; }

        public LogNotification SendEmailNotificationCondition { get; set; }

        public bool AttachLog { get; set; }

        public bool UseAutomaticEmailNotificationService { get; set; }

        public string SmtpServerAddress { get; set; }

        public int SmtpServerPort { get; set; }

        public bool SmtpServerUseSsl { get; set; }

        public bool SmtpServerRequiresAuthentication { get; set; }

        public string SmtpServerUsername { get; set; }

        public SecureString SmtpServerPassword { get; set; }

        public int Retries { get; set; }

        public int TimeoutIntervalSeconds { get; set; }

        public string SenderName { get; set; }

        public string SenderEmailAddress { get; set; }

        public string Subject { get; set; }

        public string SendTo { get; set; }

        public string SendCc { get; set; }
    }

    /// <summary>
    /// The OEM's mail settings, with the report body and its logos and address.
    /// </summary>
    public class OemEmailNotificationSettings : EmailNotificationSettings
    {
        public string Body { get; set; }

        public string BodyHeaderLogoUrl { get; set; }

        public string BodyFooterLogoUrl { get; set; }

        public string BodyFooterCompanyAddress { get; set; }
    }
}
