// Stand-in for the outside alerting plug-in (Alerter.AlerterPlugin). It handles the data protocol SendEmailAlert: one mail
// through System.Net.Mail, by the mail servers of the settings (renrorel's "General Settings.Alerting Options.Email.Servers":
// Name, Port, LogonRequired, Username, Password kept encrypted, SenderEmail, SenderDisplayName; tried in their order until
// one takes the mail), to the e-mail addresses of the users and of the groups' members from renrorel's UsersManager.
// renrorel is reached by reflection, since this library can't reference it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using AlerterDataProtocols;
using EncryptionModule;
using SelmInterface;

namespace Alerter
{
    public class AlerterPlugin : IPluginInterface
    {
        public string ImplementorName
        {
            get { return "Alerter plug-in"; }
        }

        public UInt64 Initialize(Object initializeObject)
        {
            ConfigurationObject configObject = initializeObject as ConfigurationObject;
            if (configObject != null)
                configObject.DataProtocols.Add(typeof(SendEmailAlert).Name);
            return 0;
        }

        /// <summary>Sends the SendEmailAlert; returns 0 when the mail went, UInt32.MaxValue when it did not.</summary>
        public object ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
        {
            UInt64 retCode = UInt32.MaxValue;
            SendEmailAlert alert = inputObject as SendEmailAlert;
            if (dataProtocol == typeof(SendEmailAlert).Name && alert != null)
            {
                try
                {
                    Send(alert);
                    retCode = 0;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Alerter: the mail '{0}' from {1} was not sent: {2}", alert.MessageSubject, senderName, ex);
                }
            }
            return retCode;
        }

        public UInt64 UnInitialize(Object uninitializeObject)
        {
            return 0;
        }

        static void Send(SendEmailAlert alert)
        {
            List<string> addresses = Recipients(alert);
            if (addresses.Count == 0)
                throw new InvalidOperationException("None of the users has an e-mail address.");
            Exception error = new InvalidOperationException("No mail server is set.");
            foreach (dynamic server in MailServers())
            {
                try
                {
                    using (SmtpClient client = new SmtpClient((string)server.Name, (int)server.Port))
                    using (MailMessage mail = new MailMessage())
                    {
                        if (server.LogonRequired)
                            client.Credentials = new NetworkCredential((string)server.Username, Encrypter.DecryptSMTPPass((string)server.Password));
                        mail.From = new MailAddress((string)server.SenderEmail, (string)server.SenderDisplayName);
                        foreach (string address in addresses)
                            mail.To.Add(address);
                        mail.Subject = alert.MessageSubject;
                        mail.Body = alert.MessageBody;
                        mail.IsBodyHtml = alert.SendHtmlEmail;
                        foreach (string file in alert.FilesToAttach)
                            mail.Attachments.Add(new Attachment(Path.DirectorySeparatorChar == '/' ? file.Replace('\\', '/') : file));
                        client.Send(mail);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            throw error;
        }

        /// <summary>The addresses of the users and of the groups' members, each once.</summary>
        static List<string> Recipients(SendEmailAlert alert)
        {
            dynamic manager = Activator.CreateInstance(Type.GetType("renrorel.UsersSettings.UsersManager, renrorel", true));
            List<dynamic> users = new List<dynamic>();
            foreach (Guid id in alert.UsersIds)
                users.Add(manager.GetUserById(id));
            foreach (Guid id in alert.GroupsIds)
                users.AddRange((IEnumerable<dynamic>)manager.GetUsersByGroup(id));
            List<string> addresses = new List<string>();
            foreach (dynamic user in users)
            {
                string address = user == null ? null : (string)user.EmailAddress;
                if (!string.IsNullOrWhiteSpace(address) && !addresses.Contains(address.Trim(), StringComparer.OrdinalIgnoreCase))
                    addresses.Add(address.Trim());
            }
            return addresses;
        }

        /// <summary>The mail servers of the settings (renrorel's C_Server objects), in their order.</summary>
        static IEnumerable<object> MailServers()
        {
            const string NS = "NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.";
            Type servers = Type.GetType(NS + "O_Servers, renrorel", true);
            Type server = Type.GetType(NS + "C_Server, renrorel", true);
            dynamic parent = servers.GetProperty("_DObj").GetValue(null);
            List<string> ids = new List<string>((IEnumerable<string>)parent.Objs.Keys);
            return ids.Select(id => Activator.CreateInstance(server, id));
        }
    }
}
