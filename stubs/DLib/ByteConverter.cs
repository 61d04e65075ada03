// Stand-in for the outside events database library (DLibCommon.ByteConverter): the byte form in which values are kept in
// binary columns (numbers little-endian as BitConverter gives them, dates as DateTime.ToBinary, text as UTF-8).
using System;
using System.Text;

namespace DLibCommon
{
    public static class ByteConverter
    {
        public static byte[] ToByteArray(byte value) { return new byte[] { value }; }
        public static byte[] ToByteArray(short value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(ushort value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(uint value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(long value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(ulong value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(double value) { return BitConverter.GetBytes(value); }
        public static byte[] ToByteArray(DateTime value) { return BitConverter.GetBytes(value.ToBinary()); }
        public static byte[] ToByteArray(string value) { return Encoding.UTF8.GetBytes(value); }
    }
}
