/*
 * Lists the DNS record types a DNS check can ask for, each FD giving the label shown for that
 * type.
 */
using landetro.NSM.Attributes;

namespace landetro.NSM.CustomProperties
{
    public enum DNSRecordTypes
    {
        [FD("Address [A record]")]
        A = 0x01,
        [FD("Name server [NS record]")]
        NS = 0x02,
        [FD("Canonical name [CNAME record]")]
        CNAME = 0x05,
        [FD("Start of authority [SOA record]")]
        SOA = 0x06,
        [FD("Mailbox [MB record]")]
        MB = 0x07,
        /// <summary>
        /// Values jump from 7 to 12 and from 21 to 28 because each one is the record's standard DNS
        /// type number, not a running index.
        /// </summary>
        [FD("Pointer [PTR record]")]
        PTR = 12,
        [FD("Host Information [HINFO record]")]
        HINFO = 13,
        [FD("Mail information [MINFO record]")]
        MINFO = 14,
        [FD("Mail Exchange [MX record]")]
        MX = 15,
        [FD("Text [TXT record]")]
        TEXT = 16,
        [FD("Responsible Person [RP record]")]
        RP = 17,
        [FD("AFS Data Base location [AFSDB record]")]
        AFSDB = 18,
        [FD("PSDN address number [X25 record]")]
        X25 = 19,
        [FD("ISDN telephone number [ISDN record]")]
        ISDN = 20,
        [FD("Route Through [RT record]")]
        RT = 21,
        /// <summary>
        /// AAAA (28) carries IPv6 addresses and is asked for separately from A (1).
        /// </summary>
        [FD("IPv6 address [AAAA record]")]
        AAAA = 28,
        [FD("Location [LOC record]")]
        LOC = 29
    }
}
