/*
 * Defines the option sets for check definitions: whether a file exists, numeric comparison
 * operators, HTTP page checks, disk-space modes, SNMP operators and value types, SQL result
 * matching, process metrics and their operators, how found values are interpreted,
 * installed-application tests and ping response. Each FD text reads as the rest of a sentence in a
 * check's settings. Members take implicit values from zero in declared order. Equality_Operators
 * is not grouped by kind: LessThan is 0, EqualTo 1, NotEqualTo 2, LessThanOrEqual 3, GreaterThan 4
 * and GratherThanOrEqual 5. InterpretationTypes pairs two choices, all against any and fail
 * against ignore when other values appear, giving four members.
 */
using System;

using landetro.NSM.Attributes;
namespace landetro.NSM.CustomProperties
{
    // FileExistence_Types
    /// <summary>
    /// FileExistence_Types enum
    /// </summary>
    public enum FileExistence_Types
    {
        /// <summary>
        /// File does not exist
        /// </summary>
        [FD("does not exist")]
        DoesNotExist,
        /// <summary>
        /// File exists
        /// </summary>
        [FD("exists")]
        Exists
    }

    // Equality_Operators
    /// <summary>
    /// Equality_Operators enum
    /// </summary>
    public enum Equality_Operators
    {
        /// <summary>
        /// less than
        /// </summary>
        [FD("less than")]
        LessThan,
        /// <summary>
        /// Equal to
        /// </summary>
        [FD("equal to")]
        EqualTo,
        /// <summary>
        /// Not equal to
        /// </summary>
        [FD("not equal to")]
        NotEqualTo,
        /// <summary>
        /// Less than or equal
        /// </summary>
        [FD("less than or equal")]
        LessThanOrEqual,
        /// <summary>
        /// Greater than
        /// </summary>
        [FD("greater than")]
        GreaterThan,
        /// <summary>
        /// Greather than or equal
        /// </summary>
        [FD("greater than or equal")]
        GratherThanOrEqual

    }

    /// <summary>
    /// Selects whether an HTTP check only tests that the page can be fetched or also looks at its
    /// content. The FD of CheckPage, "Check that page", reads as the start of a phrase that a
    /// CheckHTTP_CheckStringOnPage_Operators text below can finish, as in "Check that page contains
    /// the following text". CheckForAvailabilityOnly is 0, so an unset field means availability
    /// only.
    /// </summary>
    public enum CheckHTTP_CheckTypes
    {
        /// <summary>
        /// Check availability of page.
        /// </summary>
        [FD("Check for availability only")]
        CheckForAvailabilityOnly,

        /// <summary>
        /// Check page for string
        /// </summary>
        [FD("Check that page")]
        CheckPage
    }


    /// <summary>
    /// Contains is 0 and NotContains is 1, so an unset operator means the page must contain the
    /// text.
    /// </summary>
    public enum CheckHTTP_CheckStringOnPage_Operators
    {
        /// <summary>
        /// Check that page contains string
        /// </summary>
        [FD("contains the following text")]
        Contains,

        /// <summary>
        /// Check that page does not contain string
        /// </summary>
        [FD("does not contain the following text")]
        NotContains
    }

   

    // DiskSpace_CheckTypes
    /// <summary>
    /// DiskSpace_CheckTypes enum
    /// </summary>
    public enum DiskSpace_CheckTypes
    {
        /// <summary>
        /// Does not use more of ..
        /// </summary>
        [FD("does not use more than the following hard disk space")]
        DontUseMore,
        /// <summary>
        /// Has at least ... of free space
        /// </summary>
        [FD("has at least the following hard disk free space")]
        HasAtLeast
    }

    // SNMP_Operators
    /// <summary>
    /// SNMP_Operators enum
    /// </summary>
    public enum SNMP_Operators
    {
        /// <summary>
        /// Is equal to
        /// </summary>
        [FD("is equal to")]
        EqualTo,
        /// <summary>
        /// Is not equal to
        /// </summary>
        [FD("is not equal to")]
        NotEqualTo,
        /// <summary>
        /// Contains
        /// </summary>
        [FD("contains")]
        Contains,
        /// <summary>
        /// Does not contain
        /// </summary>
        [FD("does not contain")]
        NotContains,
        /// <summary>
        /// Is less than
        /// </summary>
        [FD("is less than")]
        LessThan,
        /// <summary>
        /// Is less or equal to
        /// </summary>
        [FD("is less or equal to")]
        LessOrEqualTo,
        /// <summary>
        /// Is greater than
        /// </summary>
        [FD("is greater than")]
        GreaterThan,
        /// <summary>
        /// Is greater or equal to
        /// </summary>
        [FD("is greater or equal to")]
        GreaterOrEqualTo,
        
    }

    /// <summary>
    /// SNMP_DataTypes enum
    /// </summary>
    public enum SNMP_DataTypes
    {
        /// <summary>
        /// String values
        /// </summary>
        [FD("string")]
        String,
        /// <summary>
        /// Numeric
        /// </summary>
        [FD("numeric")]
        Numeric
        
    }

    // SQLCheckTypes enum
    /// <summary>
    /// SQL Check types
    /// </summary>
    public enum SQLCheckTypes
    {
        /// <summary>
        /// Contains
        /// </summary>
        [FD("contains")]
        Contains,
        /// <summary>
        /// Does not contain
        /// </summary>
        [FD("does not contain")]
        DoesNotContain
    }

    // ProcessCheckTypes
    /// <summary>
    /// Process check types
    /// </summary>
    public enum ProcessCheckTypes
    {
        /// <summary>
        /// Processor time
        /// </summary>
        [FD("% processor time")]
        ProcessorTime,
        /// <summary>
        /// User time
        /// </summary>
        [FD("% user time")]
        UserTime,
        /// <summary>
        /// Privileged time
        /// </summary>
        [FD("% privileged time")]
        PrivilegedTime,
        /// <summary>
        /// Number of handles
        /// </summary>
        [FD("Number of handles")]
        NumberOfHandles,
        /// <summary>
        /// Number of threads
        /// </summary>
        [FD("Number of threads")]
        NumberOfThreads,
        /// <summary>
        /// Physical memory
        /// </summary>
        [FD("Physical memory (in KB)")]
        PhysicalMemory,
        /// <summary>
        /// Virtual memory
        /// </summary>
        [FD("Virtual memory (in KB)")]
        VirtualMemory
    }
    // ProcessPropertiesOperators
    /// <summary>
    /// is greater/smaller
    /// </summary>
    public enum ProcessPropertiesOperators
    {
        /// <summary>
        /// smaller
        /// </summary>
        [FD("is smaller than")]
        Smaller,
        /// <summary>
        /// greater
        /// </summary>
        [FD("is greater than")]
        Greater
    }

    // InterpretationTypes
    /// <summary>
    /// Interpretation types
    /// </summary>
    public enum InterpretationTypes
    {
        /// <summary>
        /// All of the specified values, fail if other values are found
        /// </summary>
        [FD("Find all of the specified values, fail if other values are found")]
        FindAllFailIfOtherFound,

        /// <summary>
        /// All of the specified values, ignore other values
        /// </summary>
        [FD("Find all of the specified values, ignore other values")]
        FindAllIgnoreOther,

        /// <summary>
        /// Any of the specified values, fail if other values are found
        /// </summary>
        [FD("Find any of the specified values, fail if other values are found")]
        FindAnyFailIfOtherFound,

        /// <summary>
        /// Any of the specified values, ingore other values
        /// </summary>
        [FD("Find any of the specified values, ignore other values")]
        FindAnyIgnoreOther
    }

    // CheckInstalledApplicationsTypes
    /// <summary>
    /// CheckInstalledApplicationsTypes enum
    /// </summary>
    public enum CheckInstalledApplicationsTypes
    {
        /// <summary>
        /// The applications are installed
        /// </summary>
        [FD("is/are installeted")]
        IsInstalled,
        /// <summary>
        /// The applications are not installed
        /// </summary>
        [FD("is/are NOT installeted")]
        IsNotInstalled
    }

    // CheckInstalledApplicationsOperationTypes
    /// <summary>
    /// CheckInstalledApplicationsOperationTypes enum
    /// </summary>
    public enum CheckInstalledApplicationsOperationTypes
    {
        /// <summary>
        /// At least one of the applications
        /// </summary>
        [FD("at least one")]
        AtLeastOne,
        /// <summary>
        /// All of the applications
        /// </summary>
        [FD("all")]
        All
    }

    // icmp_PingTypes
    /// <summary>
    /// icmp_PingTypes enum
    /// </summary>
    public enum icmp_PingTypes
    {
        /// <summary>
        /// The host responds to ping
        /// </summary>
        [FD("Can")]
        PingResponse,
        /// <summary>
        /// The host does not respond to ping
        /// </summary>
        [FD("Cannot")]
        PingNotResponse
    }
}
