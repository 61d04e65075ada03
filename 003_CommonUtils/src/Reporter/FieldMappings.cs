/*
 * The extended tags of the events: their values are stored under a hash of the tag, and the tags
 * settings (toolcfg_extTags.xml) give each hash the name the user sees.
 */
using System;
using System.Collections.Generic;
using renrorel.ExtTagsSettings;

namespace CommonUtils.Reporter
{
    public static class FieldMappings
    {
        /// <summary>
        /// Hash to name of every extended tag; empty when the tags settings can't be read.
        /// </summary>
        public static Dictionary<string, string> HashToNameMapper()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            try
            {
                foreach (ExtTagData tag in new ExtTagsManager().LoadExtTags())
                {
                    if (!string.IsNullOrEmpty(tag.Hash))
                        map[tag.Hash] = tag.Name;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Extended tags not read: {0}", ex.Message);
            }
            return map;
        }
    }
}
