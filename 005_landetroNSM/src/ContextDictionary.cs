/*
 * A dictionary from string keys to arbitrary objects that adds no members of its own.
 */
namespace landetro.NSM
{
    using System.Collections.Generic;

    public class ContextDictionary : Dictionary<string, object>
    {

    }
}
