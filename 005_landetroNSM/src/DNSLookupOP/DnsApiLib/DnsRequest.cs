/*
 * A DNS query for one name (through the DnsClient library and the machine's name servers, or the one
 * that the environment variable NSM_DNS_SERVER names as "address[:port]") and its response: the answer
 * records of the asked type, each as the text of its value (an address, a host name, a text string, ...).
 */
using System;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;
using landetro.NSM.CustomProperties;

namespace DNSLookupOP.DnsApiLib
{
    public class DnsRequest
    {
        public DnsRequest(string domain)
        {
            Domain = domain;
        }

        public string Domain { get; private set; }

        /// <summary>
        /// The name is complete: it gets no search suffix.
        /// </summary>
        public bool TreatAsFQDN { get; set; }

        /// <summary>
        /// Ask the name servers even when an earlier answer is still valid.
        /// </summary>
        public bool BypassCache { get; set; }

        /// <summary>
        /// The environment variable that names the name server to ask instead of the machine's ones.
        /// </summary>
        public const string SERVER_VARIABLE = "NSM_DNS_SERVER";

        static IPEndPoint ServerEndPoint(string server)
        {
            string[] parts = server.Trim().Split(':');
            return new IPEndPoint(IPAddress.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 53);
        }

        public DnsResponse GetResponse(DNSRecordTypes type)
        {
            string name = Domain;
            if (TreatAsFQDN && !name.EndsWith("."))
                name += ".";
            string server = Environment.GetEnvironmentVariable(SERVER_VARIABLE);
            var options = string.IsNullOrWhiteSpace(server) ? new LookupClientOptions() : new LookupClientOptions(ServerEndPoint(server));
            options.UseCache = !BypassCache;
            var client = new LookupClient(options);
            var answer = client.Query(name, (QueryType)(int)type);
            if (answer.HasError)
                throw new Exception(answer.ErrorMessage);

            var response = new DnsResponse();
            foreach (var record in answer.Answers.Where(r => (int)r.RecordType == (int)type))
            {
                response.Records.Add(new DnsWrapper { RecordData = ValueText(record), RecordType = type });
            }
            return response;
        }

        static string ValueText(DnsResourceRecord record)
        {
            if (record is AddressRecord)
                return ((AddressRecord)record).Address.ToString();
            if (record is NsRecord)
                return Name(((NsRecord)record).NSDName);
            if (record is CNameRecord)
                return Name(((CNameRecord)record).CanonicalName);
            if (record is SoaRecord)
                return Name(((SoaRecord)record).MName);
            if (record is MbRecord)
                return Name(((MbRecord)record).MadName);
            if (record is PtrRecord)
                return Name(((PtrRecord)record).PtrDomainName);
            if (record is HInfoRecord)
                return ((HInfoRecord)record).Cpu + " " + ((HInfoRecord)record).OS;
            if (record is MInfoRecord)
                return Name(((MInfoRecord)record).RMailBox) + " " + Name(((MInfoRecord)record).EmailBox);
            if (record is MxRecord)
                return Name(((MxRecord)record).Exchange);
            if (record is TxtRecord)
                return string.Join("", ((TxtRecord)record).Text);
            if (record is RpRecord)
                return Name(((RpRecord)record).MailboxDomainName) + " " + Name(((RpRecord)record).TextDomainName);
            if (record is AfsDbRecord)
                return Name(((AfsDbRecord)record).Hostname);
            return record.ToString();
        }

        static string Name(DnsString name)
        {
            return name.Value.TrimEnd('.');
        }
    }

    public class DnsResponse
    {
        internal DnsResponse()
        {
            Records = new DnsWrapperCollection();
        }

        public DnsWrapperCollection Records { get; private set; }

        /// <summary>
        /// The values of the records of the type.
        /// </summary>
        public object[] GetRecords(DNSRecordTypes type)
        {
            return Records.Cast<DnsWrapper>().Where(w => w.Equals(type)).Select(w => w.RecordData).ToArray();
        }
    }
}
