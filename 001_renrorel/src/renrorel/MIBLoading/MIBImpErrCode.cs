/*
 * Internal error codes for MIB import, numbered implicitly from errUnknown as 0.
 */
namespace renrorel.MIBLoading
{
    enum MIBImpErrCode
    {
        errUnknown,
        errNoMibFiles,
        errCannotOpenFile,
        errErrorParsingFile,
        errDependencyMissing,
        errImportAborted
    };
}
