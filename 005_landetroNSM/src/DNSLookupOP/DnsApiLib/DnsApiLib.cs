/*
 * Collection and wrapper types for DNS lookups. DnsServerCollection holds server IPAddress values
 * resolved from host names and can turn the first IPv4 one into an IP4_Array. DnsWrapper
 * pairs a record's data object with its record type. DnsWrapperCollection is a list of wrappers
 * that is read-only outside its assembly. Both collections enumerate through small index-based
 * enumerators.
 */
using System;
using System.Net;
using System.Collections;
using landetro.NSM.CustomProperties;

namespace DNSLookupOP.DnsApiLib {
  public class DnsServerCollection : CollectionBase, System.Collections.IEnumerable
  {
    internal IP4_Array ToIP4_Array() {
      ArrayList temp = new ArrayList();
      foreach ( IPAddress ip in base.InnerList ) {
        if ( ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork ) continue;
        // IPAddress.Address holds an IPv4 address as a long, and the cast keeps its low 32 bits;
        // AddrArray is marshalled with one slot, so it carries the first address and AddrCount is 1 (0 for none).
        temp.Add((int)ip.Address);
      }
      int[] ipArr = (int[])temp.ToArray(typeof(int));
      return (new IP4_Array{ AddrArray=new int[] { ipArr.Length > 0 ? ipArr[0] : 0 }, AddrCount=Math.Min(ipArr.Length, 1)});
    }

    public DnsServerCollection() {
    }
    /// <summary>
    /// Resolves the host and adds every address returned, so one name can add several servers; when
    /// the name does not resolve, GetHostEntry throws and nothing is added.
    /// </summary>
    public void Add(string host) {
      IPHostEntry ipEntry = Dns.GetHostEntry(host);
      IPAddress[] ipArr = ipEntry.AddressList;
      base.InnerList.AddRange(ipArr);
    }
    public IPAddress this[int idx] {
      get {
        return ((IPAddress)base.InnerList[idx]);
      }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return (new DnsServerCollectionEnumerator(this));
    }

    private class DnsServerCollectionEnumerator : System.Collections.IEnumerator {
      private DnsServerCollection coll;
      /// <summary>
      /// Starts before the first item. MoveNext advances and then checks idx against Count, and
      /// Current reads the live collection, so changes made during enumeration are seen at once.
      /// </summary>
      private int idx = -1;
      public DnsServerCollectionEnumerator(DnsServerCollection coll) {
        this.coll = coll;
      }
      void System.Collections.IEnumerator.Reset() {
        idx = -1;
      }
      bool System.Collections.IEnumerator.MoveNext() {
        ++idx;
        return ( idx < coll.Count );
      }
      object System.Collections.IEnumerator.Current {
        get {
          return(this.coll[idx]);
        }
      }
    }
  }

  public struct DnsWrapper : System.IComparable {
    public object RecordData;
    public landetro.NSM.CustomProperties.DNSRecordTypes RecordType;

    public bool Equals(landetro.NSM.CustomProperties.DNSRecordTypes type) {
      if ( this.RecordType == type ) return true; else return false;
    }
    /// <summary>
    /// A record type matches on RecordType alone, another DnsWrapper is equal when CompareTo
    /// returns 0, and anything else falls back to the value-type comparison.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null) return false; 
      if (obj is landetro.NSM.CustomProperties.DNSRecordTypes)
        return ( this.Equals((landetro.NSM.CustomProperties.DNSRecordTypes)obj) );
      if (obj is DnsWrapper)
        return ((0!=this.CompareTo((DnsWrapper)obj))?false:true);
      return base.Equals(obj);
    }
    /// <summary>
    /// Combines the hashes of the data's runtime type and the record type, so RecordData must not be null.
    /// </summary>
    public override int GetHashCode() {
      return ( this.RecordData.GetType().GetHashCode() ^ this.RecordType.GetHashCode() );
    }
    /// <summary>
    /// Compares only the runtime type of RecordData and the RecordType, not the data itself, so two
    /// A records with different addresses give 0. RecordData must be non-null on both sides.
    /// </summary>
    public int CompareTo(object obj) {
      if (!(obj is DnsWrapper)) throw new System.ArgumentException();
      DnsWrapper dW = (DnsWrapper)obj;
      if (this.RecordData.GetType() != dW.RecordData.GetType()) return -1;
      if (!(this.RecordType == dW.RecordType)) return 1;
      return 0;
    }	
  }

  public class DnsWrapperCollection : System.Collections.ReadOnlyCollectionBase, System.Collections.IEnumerable {
    internal DnsWrapperCollection() {
    }

    /// <summary>
    /// Uses DnsWrapper.Equals, so a wrapper counts as present when one with the same data type and
    /// record type is stored.
    /// </summary>
    internal bool Contains(DnsWrapper w) {
      foreach (DnsWrapper wTemp in this.InnerList)
        if (w.Equals(wTemp)) return true;
      return false;
    }
    internal void Add(DnsWrapper w) {
      InnerList.Add(w);
    }
    public DnsWrapper this[int i] { 
      get {
        return ((DnsWrapper)this.InnerList[i]);
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return (new DnsWrapperCollectionEnumerator(this));
    }
    private class DnsWrapperCollectionEnumerator : System.Collections.IEnumerator {
      private DnsWrapperCollection coll;
      private int idx = -1;
      public DnsWrapperCollectionEnumerator(DnsWrapperCollection coll) {
        this.coll = coll;
      }
      void System.Collections.IEnumerator.Reset() {
        idx = -1;
      }
      bool System.Collections.IEnumerator.MoveNext() {
        ++idx;
        return ( idx < coll.Count );
      }
      object System.Collections.IEnumerator.Current {
        get {
          return(this.coll[idx]);
        }
      }
    }
  }
}
