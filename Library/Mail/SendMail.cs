using System;
using System.Net.Mail;
using System.Text;
using EvreTix.Model;

namespace EvreTix.Model
{
    /// <summary>One mail to send: its sender's name, the address replies go to and the recipient.</summary>
    public class MailInfo
    {
        public string Subject { get; set; }
        public string MailBody { get; set; }
        public MailPriority Priority { get; set; }
        public string FromName { get; set; }
        public MailAddress ReplyTo { get; set; }
        public MailAddress ToAddress { get; set; }
    }
}

namespace EvreTix.Components
{
    /// <summary>Sends HTML mail from the site's mailbox (MailConfig.MailServerList) through the SMTP server MailConfig names.</summary>
    public class SendMail
    {
        public enum MailState
        {
            success,
            failed
        }

        public static MailState Send(MailInfo info)
        {
            try
            {
                using (MailMessage msg = new MailMessage())
                using (SmtpClient client = new SmtpClient(SiteConfig.MailConfig.MailServer, SiteConfig.MailConfig.Port))
                {
                    msg.From = new MailAddress(SiteConfig.MailConfig.MailServerList, info.FromName ?? "", Encoding.UTF8);
                    if (info.ReplyTo != null)
                        msg.ReplyToList.Add(info.ReplyTo);
                    msg.To.Add(info.ToAddress);
                    msg.Subject = info.Subject;
                    msg.SubjectEncoding = Encoding.UTF8;
                    msg.Body = info.MailBody;
                    msg.BodyEncoding = Encoding.UTF8;
                    msg.IsBodyHtml = true;
                    msg.Priority = info.Priority;
                    client.Send(msg);
                }
                return MailState.success;
            }
            catch (Exception)
            {
                return MailState.failed;
            }
        }
    }
}
