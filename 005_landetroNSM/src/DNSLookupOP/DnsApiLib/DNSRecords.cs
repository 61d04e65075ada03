/*
 * Mirrors the native DNS result record header and the IPv4 server array so both can be marshalled
 * from unmanaged memory.
 */
using System;
using System.Runtime.InteropServices;

namespace DNSLookupOP.DnsApiLib
{
    internal enum DnsFreeType : uint
    {
        FreeFlat = 0,
        FreeRecordList = 1
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DnsRecord
    {
        /// <summary>
        /// Address of the next record in the native result list, zero on the last record.
        /// </summary>
        public IntPtr Next;
        public string Name;
        [MarshalAsAttribute(UnmanagedType.U2)]
        public UInt16 RecordType;
        [MarshalAsAttribute(UnmanagedType.U2)]
        public UInt16 DataLength;
        public DnsRecordFlags Flags;
        [MarshalAsAttribute(UnmanagedType.U4)]
        public UInt32 Ttl;
        [MarshalAsAttribute(UnmanagedType.U4)]
        public UInt32 Reserved;

        [StructLayout(LayoutKind.Explicit)]
        public struct DnsRecordFlags
        {
            /// <summary>
            /// DW and S both sit at offset 0, so they are two views of one 32-bit flags word.
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U4)]
            public uint DW;
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U4)]
            public uint S;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    [Serializable]
    public struct IP4_Array
    {
        public Int32 AddrCount;
        /// <summary>
        /// SizeConst = 1 makes the marshaller copy exactly one Int32 after AddrCount, whatever
        /// AddrCount holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public Int32[] AddrArray;
    }
}
