/*
 * Offers random helpers that share one Random seeded from Environment.TickCount, and a reflection
 * check for serialization attributes. VerifyDataContractMissing returns an empty string when
 * nothing is missing. Otherwise it returns text naming the type, a line for a missing class
 * attribute, and the read-write properties declared on the type that lack DataMember.
 */
using System.Collections.Generic;
using System.Text;
using landetro.NSM.Attributes;
using landetro.NSM.Engine;
using System;
using System.ComponentModel.Design.Serialization;
using System.Linq.Expressions;
using System.Linq;
using landetro.NSM.Interfaces;
using System.Reflection;
using System.Runtime.Serialization;

namespace landetro.NSM
{
    public static class Utils
    {
        /// <summary>
        /// One shared instance, so repeated calls keep advancing one sequence instead of reseeding.
        /// </summary>
        static System.Random random = new System.Random(Environment.TickCount);
        public static int RandomNumber(int min, int max)
        {
            // max is exclusive, as in Random.Next; for example, RandomNumber(1, 6) yields 1 to 5.
            return random.Next(min, max);
        }


        public static string RandomString(int size, bool lowerCase)
        {
            var builder = new StringBuilder();
            
            for (var i = 0; i < size; i++)
            {
                // 26 * NextDouble() lies in [0, 26); adding 65 and flooring gives 65 to 90, so
                // every character is an uppercase A to Z. For example, 0.5 gives 78, 'N'.
                var ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            
            // Lowercasing afterwards maps A–Z to a–z; a size of 0 yields an empty string.
            if (lowerCase)
                return builder.ToString().ToLowerInvariant();

            return builder.ToString();
        }
        
        
               
        public static string VerifyDataContractMissing(Type type)
        {
            var sb = new StringBuilder();

            // Abstract types skip the class attribute check, but their properties are still
            // inspected.
            if (!type.IsAbstract)
            {
                var dc = true;
                object[] att = type.GetCustomAttributes(typeof(DataContractAttribute), false);
                // dc ends true only when both DataContract and Serializable are applied directly
                // to the type; the false argument excludes inherited attributes.
                dc = att.Length == 0 ? false : dc;
                att = type.GetCustomAttributes(typeof(SerializableAttribute), false);
                dc = att.Length == 0 ? false : dc;
                if (!dc)
                {
                    sb.AppendLine(type.Name);
                    sb.Append(" >>>>>>>> Missing DataContractAttribute");
                }
            }



            List<PropertyInfo> undeclaredMembers = new List<PropertyInfo>();

            foreach (PropertyInfo pi in type.GetProperties())
            {
                // Inherited properties are skipped, so only members declared on this type are
                // checked.
                if (pi.DeclaringType != type)
                {
                    continue;
                }
                
                // Read-only and write-only properties are not required to carry DataMember.
                if (!pi.CanRead || !pi.CanWrite)
                {
                    continue;
                }
                // NoDataMember exempts a property from the check.
                var skips = Ex.GetCustomAttribute<NoDataMemberAttribute>(pi, false);
                if (skips.Length != 0)
                {
                    continue;
                }
                
                var data = pi.GetCustomAttributes(typeof(DataMemberAttribute), false);
                
                if (data.Length != 0)
                {
                    continue;
                }
                    undeclaredMembers.Add(pi);
                
                
                
            }
            if (undeclaredMembers.Count == 0)
            {
                return sb.ToString();
            }
            // The type name is written once, whether or not the class attribute line already added
            // it.
            if (sb.Length == 0) { sb.AppendLine(type.Name); }
            sb.AppendLine("** DataMemberAttribute missing");
            sb.Append("          ");
            foreach (var pi in undeclaredMembers)
            {
                sb.Append(pi.Name + " ");
            }
            return sb.ToString();
        }

    }
}
