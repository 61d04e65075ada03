/*
 * Defines the KB, MB and GB units that size values are given in; KB is 0 and so is the unit of an
 * unset field.
 */
using System.Xml.Serialization;

using landetro.NSM.Attributes;

namespace landetro.NSM.Properties
{
    #region UnitMesurement Enumarations

    /// <summary>
    /// UnitMeasurements used with properties.
    /// </summary>
    public enum UMTypes
    {
        [FD("KB")]
        KB,
        [FD("MB")]
        MB,
        [FD("GB")]
        GB
    }

    #endregion
}
