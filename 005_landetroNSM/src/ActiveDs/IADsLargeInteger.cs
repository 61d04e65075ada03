/*
 * Declares the COM interface for an ADSI large integer, which splits one 64-bit value into two
 * 32-bit halves read and written separately.
 */
using System;
using System.Runtime.InteropServices;

namespace ActiveDs
{
    [ComImport, TypeIdentifier("{9068270b-0939-11d1-8be1-00c04fd8d503}", "ActiveDs.IADsLargeInteger"), Guid("9068270B-0939-11D1-8BE1-00C04FD8D503")]
    public interface IADsLargeInteger
    {
        int HighPart
        {
            [DispId(2)]
            get;
            [param: In]
            [DispId(2)]
            set;
        }

        /// <summary>
        /// Rebuild the full value as ((long)HighPart &lt;&lt; 32) | (uint)LowPart, since LowPart is
        /// signed.
        /// </summary>
        int LowPart
        {
            [DispId(3)]
            get;
            [param: In]
            [DispId(3)]
            set;
        }
    }
}
