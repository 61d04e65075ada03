using System;
using landetro.NSM.Attributes;
namespace landetro.NSM.Attributes
{
    /// <summary>
    /// Check categories
    /// </summary>
    public enum CheckCategories
    {
        /// <summary>
        /// Staging check
        /// </summary>
        [FD("-TODO")]
        ToDo,
        /// <summary>
        /// Default check category
        /// </summary>
        [FD("Unclassified")]
        Default,
        /// <summary>
        /// Network checks category
        /// </summary>
        [FD("Network or internet protocols and services")]
        NetworkInternet,
        /// <summary>
        /// SNMP checks category
        /// </summary>
        [FD("SNMP")]
        SNMP,
        /// <summary>
        /// Windows OS checks category
        /// </summary>
        [FD("Windows OS")]
        WindowsOS,
        /// <summary>
        /// Linux/Unix OS checks category
        /// </summary>
        [FD("Linux/Unix OS")]
        LinuxUnixOS,
        /// <summary>
        /// Generic checks category
        /// </summary>
        [FD("Generic")]
        Generic,
        /// <summary>
        /// Operating System checks category
        /// </summary>
        [FD("Operating System")]
        OperatingSystem,
        /// <summary>
        /// Windows Application checks category
        /// </summary>
        [FD("Windows Application")]
        WindowsApplication,
        /// <summary>
        /// Terminal Services checks category
        /// </summary>
        [FD("Terminal Service")]
        TerminalServices,


    }
}
