/*
 * Lays out the type-specific data of SIG, TKEY and TSIG DNS records in native field order, so each
 * can be marshalled from the data part of a returned record.
 */
using System;
using System.Runtime.InteropServices;

namespace DNSLookupOP.DnsApiLib.Records
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SIGRecord
    {
        public string Signer;
        public UInt16 TypeCovered;
        public byte Algorithm;
        public byte LabelCount;
        public UInt32 OriginalTtl;
        public UInt32 Expiration;
        public UInt32 TimeSigned;
        public UInt16 KeyTag;
        public UInt16 Pad;
        /// <summary>
        /// Declared as one byte, so marshalling copies only the first byte of the signature.
        /// </summary>
        public byte Signature;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TKEYRecord
    {
        public string Algorithm;
        /// <summary>
        /// Raw native addresses; KeyLength and OtherLength give how many bytes to read at Key and
        /// OtherData.
        /// </summary>
        public IntPtr AlgorithmPacket;
        public IntPtr Key;
        public IntPtr OtherData;
        public UInt32 CreateTime;
        public UInt32 ExpireTime;
        public UInt16 Mode;
        public UInt16 Error;
        public UInt16 KeyLength;
        public UInt16 OtherLength;
        /// <summary>
        /// With CharSet.Unicode this char marshals as two bytes, and the bool below as a four-byte
        /// BOOL by default.
        /// </summary>
        public char AlgNameLength;
        public bool PacketPointers;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TSIGRecord
    {
        public string Algorithm;
        public IntPtr AlgorithmPacket;
        public IntPtr Key;
        public IntPtr OtherData;
        public Int64 CreateTime;
        public UInt16 FudgeTime;
        public UInt16 OriginalXid;
        public UInt16 Error;
        public UInt16 KeyLength;
        public UInt16 OtherLength;
        public char AlgNameLength;
        public bool PacketPointers;
    }
}
