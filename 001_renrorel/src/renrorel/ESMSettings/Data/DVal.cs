/*
 * Wraps one untyped setting value and converts it implicitly to and from int, string, DateTime,
 * Guid, bool and lists of int, string or Guid. Callers can assign and read typed values without
 * writing casts.
 */
using System;
using System.Collections.Generic;

namespace renrorel.ESMSettings.Data
{
    [Serializable]
    public class DVal
    {
        private object m_value;

        public DVal( ) { Value = null; }
        public DVal( object obj ) { Value = obj; }

        /// <summary>
        /// Each outbound conversion is a plain cast of Value. A stored value of another type throws
        /// InvalidCastException. A null Value throws for the value types (int, DateTime, Guid,
        /// bool) but yields null for string and the lists.
        /// </summary>
        public static implicit operator int( DVal val )
        { return (int)val.Value; }
        /// <summary>
        /// Inbound conversions wrap the argument in a new instance, boxing value types, so every
        /// assignment creates a fresh DVal.
        /// </summary>
        public static implicit operator DVal( int val )
        { return new DVal( val ); }

        public static implicit operator string( DVal val )
        { return (string)val.Value; }
        public static implicit operator DVal( string val )
        { return new DVal( val ); }

        public static implicit operator DateTime( DVal val )
        { return (DateTime)val.Value; }
        public static implicit operator DVal( DateTime val )
        { return new DVal( val ); }

        public static implicit operator Guid( DVal val )
        { return (Guid)val.Value; }
        public static implicit operator DVal( Guid val )
        { return new DVal( val ); }

        public static implicit operator bool( DVal val )
        { return (bool)val.Value; }
        public static implicit operator DVal( bool val )
        { return new DVal( val ); }

        public static implicit operator List<int>( DVal val )
        { return (List<int>)val.Value; }
        public static implicit operator DVal( List<int> val )
        { return new DVal( val ); }

        public static implicit operator List<string>( DVal val )
        { return (List<string>)val.Value; }
        public static implicit operator DVal( List<string> val )
        { return new DVal( val ); }

        public static implicit operator List<Guid>( DVal val )
        { return (List<Guid>)val.Value; }
        public static implicit operator DVal( List<Guid> val )
        { return new DVal( val ); }

        public object Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
    }
}
