// Stand-in for Simple MAPI, the Windows mail client's interface, which can't be had here.
// It writes each message, with its attachments, as a mail file (.eml) into the folder "Outbox"
// beside the program (BatteryExplorer.exe), through the framework's SmtpClient pickup-directory
// delivery. Nothing is sent over the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace NewMiniBatteryExplorer
{
    public class MAPI
    {
        public static readonly string OutboxFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outbox");

        private readonly List<string> m_recipients = new List<string>();
        private readonly List<string> m_attachments = new List<string>();
        private string m_lastError = string.Empty;

        public void AddRecipientTo(string address)
        {
            m_recipients.Add(address);
        }

        public void AddAttachment(string path)
        {
            m_attachments.Add(path);
        }

        /// <summary>
        /// Returns 0 when the mail file is written; 2 when it can't be, with the reason in
        /// GetLastError.
        /// </summary>
        public int SendMailDirect(string subject, string body)
        {
            try
            {
                Directory.CreateDirectory(OutboxFolder);
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient())
                {
                    message.From = new MailAddress("BatteryExplorer@localhost");
                    foreach (string address in m_recipients)
                    {
                        message.To.Add(address);
                    }
                    message.Subject = subject;
                    message.Body = body;
                    foreach (string path in m_attachments)
                    {
                        message.Attachments.Add(new Attachment(path));
                    }
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = OutboxFolder;
                    client.Send(message);
                }
                m_lastError = string.Empty;
                return 0;
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return 2;
            }
        }

        public string GetLastError()
        {
            return m_lastError;
        }
    }
}
