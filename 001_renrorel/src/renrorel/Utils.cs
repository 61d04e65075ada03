/*
 * Provides static helpers for the comma-separated text and XML forms that settings values take.
 * They join and split int and string lists, serialise any type to and from XML, replace dots in
 * names and merge or convert lists. Most helpers catch their own exceptions, log them and return
 * an empty or default result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace renrorel
{
    public static class Utils
    {
        /// <summary>
        /// Joins the values with commas and no trailing separator: [1, 2, 3] gives "1,2,3", and an
        /// empty list gives "".
        /// </summary>
        public static string IntArrayToString(List<int> array)
        {
            string retVal = "";
            for (int i = 0; i < array.Count; i++)
            {
                retVal += array[i];
                if (i + 1 < array.Count)
                    retVal += (',');
            }
            return retVal;
        }
        public static List<int> StringToIntArray(string str)
        {
            return Utils.StringToIntArray( str, ',' );
        }

        /// <summary>
        /// Trims the input, splits it on separator and keeps only the pieces int.TryParse accepts.
        /// Blank pieces are skipped silently, and other bad pieces are logged. For example, " 1, x
        /// ,,3" gives [1, 3] and logs x. A null string is caught and yields an empty list.
        /// </summary>
        public static List<int> StringToIntArray( string str, char separator )
        {
            List<int> retVal = new List<int>();

            try
            {
                str = str.Trim();
                if (str.Length > 0) 
                { 
                    string[] arr = str.Split(separator);
                    foreach (string s in arr)
                    {
                        int val;
                        if (int.TryParse(s, out val))
                        {
                            retVal.Add(val);
                        }
                        else if (s.Trim().Length > 0)
                        {
                            LANDETROLog.LogError("Invalid integer value: {0}", s);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Items are not escaped, so an item containing a comma comes back as two items when
        /// StringToStringArray reads it.
        /// </summary>
        public static string StringArrayToString(List<string> array)
        {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            for (int i = 0; i < array.Count; i++)
            {
                retVal.Append(array[i]);
                if (i + 1 < array.Count)
                    retVal.Append(',');
            }
            return retVal.ToString();
        }



        public static List<string> StringToStringArray(string str)
        {
            return Utils.StringToStringArray(str, ',');
        }

        /// <summary>
        /// Trims each piece and drops empty ones: " a, ,b " gives ["a", "b"].
        /// </summary>
        public static List<string> StringToStringArray(string str, char separator)
        {
            List<string> retVal = new List<string>();

            try
            {
                string[] arr = str.Split(separator);
                String tstr;
                foreach (string s in arr)
                {
                    tstr = s.Trim();
                    if (tstr.Length > 0)
                    {
                        retVal.Add(tstr);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the char overload, pieces are neither trimmed nor dropped: "a||b" with "|" gives
        /// ["a", "", "b"].
        /// </summary>
        public static List<String> StringToStringArray(string str, String separator)
        {
            List<String> retVal = new List<string>();
            try
            {
                retVal.AddRange(str.Split(new string[] { separator }, StringSplitOptions.None));
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// A null paths string never reaches this catch. StringToStringArray handles it and returns
        /// an empty list, so the result is empty, not null.
        /// </summary>
        public static List<String> FolderInfoListFromStrings(string paths)
        {
            List<string> list;
            try
            {
                list = new List<string>();
                List<string> tmp = new List<string>();
                tmp.AddRange(Utils.StringToStringArray(paths, ','));
                for (int i = 0; i < tmp.Count; i++)
                {
                    if (tmp[i].Trim().Length > 0)
                    {
                        list.Add(tmp[i].Trim());
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
                list = null;
            }
            return list;
        }

        /// <summary>
        /// If joining fails, for example on a null list, paths keeps its previous value.
        /// </summary>
        public static void StringsFromFolderInfoList(List<String> list, ref string paths)
        {
            try
            {
                paths = Utils.StringArrayToString(list);
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
        }
        /// <summary>
        /// Returns "" if serialisation throws.
        /// </summary>
        public static string ObjectToXMLStr<T>( T obj )
        {
            string retVal = "";
            try
            {
                StringWriter stringWriter = new StringWriter();
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                xmlSerializer.Serialize(stringWriter, obj);

                retVal = stringWriter.GetStringBuilder().ToString();
                stringWriter.Close();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, if the string is not valid XML
        /// for T.
        /// </summary>
        public static T ObjectFromXMLStr<T>(string str)
        {
            T retVal = default(T);
            try
            {
                StringReader stringReader = new StringReader( str );
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                retVal = (T)xmlSerializer.Deserialize( stringReader );
                stringReader.Close();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return retVal;
        }


        /// <summary>
        /// Replaces every '.' with '-', so "a.b.c" gives "a-b-c"; null or empty input gives "".
        /// </summary>
        public static string SanitizeString(string stringToSanitize)
        {
            String retVal = "";
            if (!String.IsNullOrEmpty(stringToSanitize))
            {
                retVal = stringToSanitize.Replace('.', '-');
            }
            return retVal;
        }

        /// <summary>
        /// Adds each source item missing from destination, comparing with Equals, and returns the
        /// same destination list, now changed. Duplicates already in destination stay.
        /// </summary>
        public static List<T> MergeLists<T>(List<T> destination, List<T> source)
        {
            foreach (T item in source)
            {
                if (!destination.Contains(item))
                {
                    destination.Add(item);
                }
            }
            return destination;
        }

        /// <summary>
        /// Ids missing from idsMap are skipped, so the result can be shorter than intIds; the order
        /// follows intIds. Any exception, such as a null argument, gives an empty list.
        /// </summary>
        public static List<Guid> ConvertIntIdsToGuids(List<int> intIds, Dictionary<int, Guid> idsMap)
        {
            List<Guid> retVal = new List<Guid>();
            try
            {
                foreach (int id in intIds)
                {
                    if(idsMap.ContainsKey(id))
                    {
                        retVal.Add(idsMap[id]);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                retVal.Clear();
            }
            return retVal;
        }

        /// <summary>
        /// Returns a new list and leaves the input unchanged. A null element throws.
        /// </summary>
        public static List<String> StringArrayToLower( List<String> input )
        {
            List<String> output = new List<string>();
            foreach (String str in input)
            {
                output.Add(str.ToLowerInvariant());
            }
            return output;
        }
    }
}
