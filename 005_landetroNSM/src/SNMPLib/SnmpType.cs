/*
 * The ASN.1 and SNMP tags of the values and PDUs an SNMPPacket reads and writes.
 */
namespace landetro.NSM.SNMPLib
{
    public enum SnmpType : byte
    {
        Boolean = 0x01,
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        IPAddress = 0x40,
        Counter32 = 0x41,
        Gauge = 0x42,
        TimeTicks = 0x43,
        Opaque = 0x44,
        NetAddress = 0x45,
        Counter64 = 0x46,
        UInt32 = 0x47,
        GetRequestPDU = 0xA0
    }
}
