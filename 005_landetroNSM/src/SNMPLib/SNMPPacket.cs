using System;
using System.Collections;

namespace landetro.NSM.SNMPLib
{
	/// <summary>
	/// Logic for generating SNMP.Net packets
	/// </summary>
	public class SNMPPacket
	{
		public long Version;
		public string Community;
		public SnmpType PacketType;
		public long RequestID;
		public long Error;
		public long Index;
		public string ObjectID;
		public SnmpType ValueType;
		public Object Value;

		/// <summary>
		/// Constructor
		/// </summary>
		public SNMPPacket()
		{
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Decode SNMP packet and store properties
		/// </summary>
		/// <param name="Packet">Packet byte array</param>
		public SNMPPacket(ref byte[] Packet)
		{
			try
			{
				int p=0;
				GetSNMPSequence(ref Packet,ref p,0x30);
				Version=GetSNMPInteger(ref Packet,ref p);
				Community=GetSNMPString(ref Packet,ref p);
				GetSNMPSequence(ref Packet,ref p,0xA2);
				RequestID=GetSNMPInteger(ref Packet,ref p);
				Error=GetSNMPInteger(ref Packet,ref p);
				Index=GetSNMPInteger(ref Packet,ref p);
				GetSNMPSequence(ref Packet,ref p,0x30);
				GetSNMPSequence(ref Packet,ref p,0x30);

				ObjectID=GetSNMPObjectID(ref Packet,ref p);

				ValueType=0;
				Value=null;
				if(Error==0)
				{
					ValueType=(SnmpType)(Packet[p]);

					switch(ValueType)
					{
						case SnmpType.Boolean:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.Integer:
							Value=GetSNMPInteger(ref Packet,ref p);
							break;
						case SnmpType.OctetString:
							Value=GetSNMPString(ref Packet,ref p);
							break;
						case SnmpType.Null:
							Value=GetSNMPNull(ref Packet,ref p);
							break;
						case SnmpType.ObjectIdentifier:
							Value=GetSNMPObjectID(ref Packet,ref p);
							break;
						case SnmpType.IPAddress:
							Value=GetSNMPIPAddress(ref Packet,ref p);
							break;
						case SnmpType.Counter32:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.Gauge:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.TimeTicks:
							Value=new TimeSpan(GetSNMPInteger(ref Packet,ref p,(int)ValueType)*100000);
							break;
						case SnmpType.Opaque:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.NetAddress:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.Counter64:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						case SnmpType.UInt32:
							Value=GetSNMPInteger(ref Packet,ref p,(int)ValueType);
							break;
						default:
							Value=GetSNMPBinary(ref Packet,ref p);
							break;
					}
				}
			}
			catch{}
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Encode SNMP packet and return byte array
		/// </summary>
		/// <returns>Packet byte array</returns>
		public byte[] GetBytes()
		{
			// RequestID can be any integer value >0
			if(RequestID==0) RequestID=1;

			// Encode individual properties
			byte[] v=SNMPInteger(Version);
			byte[] c=SNMPString(Community);
			byte[] r=SNMPInteger(RequestID);
			byte[] e=SNMPInteger(Error);
			byte[] i=SNMPInteger(Index);
			byte[] o=SNMPObjectID(ObjectID);
			byte[] n=SNMPNull();

			// Encode packet
			int L4=2+o.Length;
			byte[] s4=SNMPSequence(0x30,L4);
			int L3=s4.Length+L4;
			byte[] s3=SNMPSequence(0x30,L3);
			int L=r.Length+e.Length+i.Length+s3.Length+L3;
			byte[] s2=SNMPSequence((long)(this.PacketType),L);
			int L1=v.Length+c.Length+s2.Length+L;
			byte[] s1=SNMPSequence(0x30,L1);

			// Calculate packet length
			byte[] Data=new Byte[s1.Length+L1];

			// Append data
			int n2=0;
			Buffer.BlockCopy(s1,0,Data,n2,s1.Length);n2+=s1.Length;
			Buffer.BlockCopy(v,0,Data,n2,v.Length);n2+=v.Length;
			Buffer.BlockCopy(c,0,Data,n2,c.Length);n2+=c.Length;
			Buffer.BlockCopy(s2,0,Data,n2,s2.Length);n2+=s2.Length;
			Buffer.BlockCopy(r,0,Data,n2,r.Length);n2+=r.Length;
			Buffer.BlockCopy(e,0,Data,n2,e.Length);n2+=e.Length;
			Buffer.BlockCopy(i,0,Data,n2,i.Length);n2+=i.Length;
			Buffer.BlockCopy(s3,0,Data,n2,s3.Length);n2+=s3.Length;
			Buffer.BlockCopy(s4,0,Data,n2,s4.Length);n2+=s4.Length;
			Buffer.BlockCopy(o,0,Data,n2,o.Length);n2+=o.Length;
			Buffer.BlockCopy(n,0,Data,n2,n.Length);n2+=n.Length;

			// Return encoded packet
			return Data;
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Add length of field
		/// </summary>
		private void AddSNMPLength(ref ArrayList B,int Len)
		{
			// Save length
			int p=0;
			B.Insert(0,(byte)(Len & 0xFF));p++;
			Len=Len >> 8;
			// Append length
			while(Len != 0)
			{
				B.Insert(0,(byte)(Len & 0xFF));p++;
				Len=Len >> 8;
			}
			// Tag
			if(p>1 || (byte)B[0]>0x7F) B.Insert(0,(byte)(p | (0x80)));
		}
		// ---------------------------------------------------------
		/// <summary>
		/// SNMP Packet: Create Integer type variable
		/// </summary>
		/// <param name="Val">Integer value</param>
		/// <returns>SNMPInteger type variable</returns>
		private byte[] SNMPInteger(long Val)
		{
			ArrayList B=new ArrayList();
			do
			{
				B.Insert(0,(byte)(Val & 0xFF));
				Val=Val >> 8;
			}
			while(!((Val==0 && ((byte)B[0] & 0x80)==0) || (Val==-1 && ((byte)B[0] & 0x80)!=0)));
			AddSNMPLength(ref B,B.Count);
			// Create packet
			byte[] Pack=new Byte[1+B.Count];
			int p=0;
			Pack[p++]=(byte)SnmpType.Integer;
			for(int n=0;n<B.Count;n++) Pack[p++]=(byte)B[n];
			return Pack;		
		}
		// ---------------------------------------------------------
		/// <summary>
		/// SNMP Packet: Create string type variable
		/// </summary>
		/// <param name="Val">Integer value</param>
		/// <returns>SNMPString type variable</returns>
		private byte[] SNMPString(string Val)
		{
			ArrayList B=new ArrayList();
			AddSNMPLength(ref B,Val.Length);
			// Create packet
			byte[] Pack=new Byte[1+B.Count+Val.Length];
			int p=0;
			Pack[p++]=(byte)(SnmpType.OctetString);
			for(int n=0;n<B.Count;n++) Pack[p++]=(byte)B[n];
			Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(Val),0,Pack,p,Val.Length);
			return Pack;		
		}
		// ---------------------------------------------------------
		/// <summary>
		/// SNMP Packet: Create null type variable
		/// </summary>
		/// <returns>SNMPNull type variable</returns>
		private byte[] SNMPNull()
		{
			byte[] Pack=new Byte[2];
			Pack[0]=(byte)(SnmpType.Null);
			Pack[1]=0;
			return Pack;		
		}
		// ---------------------------------------------------------
		/// <summary>
		/// SNMP Packet: Create ObjectID type variable
		/// </summary>
		/// <param name="Val">OID value</param>
		/// <returns>SNMPObjectID type variable</returns>
		private byte[] SNMPObjectID(string Val)
		{
			if(Val.StartsWith("1.3")) Val="43"+Val.Substring(3);
			ArrayList B=new ArrayList();
			string[] SubID=Val.Split('.');
			int p=0;
			for(int i=0;i<SubID.Length;i++)
			{
				int N=Convert.ToInt32(SubID[i]);
				B.Insert(p,(byte)(N & 0x7f));
				N=N >> 7;
				while(N!=0)
				{
					B.Insert(p,(byte)(N & 0x7f | 0x80));
					N=N >> 7;
				}
				p=B.Count;
			}
			AddSNMPLength(ref B,B.Count);
			// Create packet
			byte[] Pack=new Byte[1+B.Count];
			p=0;
			Pack[p++]=(byte)(SnmpType.ObjectIdentifier);
			for(int n=0;n<B.Count;n++) Pack[p++]=(byte)B[n];
			return Pack;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// SNMP Packet: Create sequence type variable
		/// </summary>
		/// <param name="Tag">Sequence tag</param>
		/// <param name="Len">Data length</param>
		/// <returns>SNMPSequence type array</returns>
		private byte[] SNMPSequence(long Tag,Int32 Len)
		{
			ArrayList B=new ArrayList();
			AddSNMPLength(ref B,Len);
			// Create packet
			byte[] Pack=new Byte[1+B.Count];
			int p=0;
			Pack[p++]=(byte)Tag;
			for(int n=0;n<B.Count;n++) Pack[p++]=(byte)B[n];
			return Pack;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Get the length of SNMP data
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>Length</returns>
		private int GetSNMPLength(ref byte[] Packet,ref int Pos)
		{
			byte b=Packet[Pos++];
			int L=b;
			// If the high bit is set, more bytes
			if(b>0x80)
			{
				// Found number of length encoding bytes 
				int n_bytes=(b & 0x7F);
				L=0;
				// Read length
				for(int i=0;i<n_bytes;i++) L=(L<<8) + Packet[Pos++];
			}
			return L;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve an integer from packet stream
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>Integer value</returns>
		private long GetSNMPInteger(ref byte[] Packet,ref int Pos)
		{
			if(Packet[Pos++] != (byte)SnmpType.Integer) throw (new Exception("ASN.1 Integer expected."));
			int L=(int)GetSNMPLength(ref Packet,ref Pos);
			long RetVal=0;
			for(int i=0;i<L;i++) RetVal=((RetVal << 8) + Packet[Pos++]);
			return RetVal;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve an integer of type Tag from packet stream
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <param name="Tag">Required tag value</param>
		/// <returns>Integer value</returns>
		private long GetSNMPInteger(ref byte[] Packet,ref int Pos,int Tag)
		{
			if(Packet[Pos++] != Tag) throw (new Exception("ASN.1 Integer "+String.Format("0x{0:x}",Tag)+" expected."));
			int L=(int)GetSNMPLength(ref Packet,ref Pos);
			long RetVal=0;
			for(int i=0;i<L;i++) RetVal=((RetVal << 8) + Packet[Pos++]);
			return RetVal;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve a string from packet stream
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>String value</returns>
		private string GetSNMPString(ref byte[] Packet,ref int Pos)
		{
			if(Packet[Pos++] != (byte)SnmpType.OctetString) throw (new Exception("ASN.1 String expected."));
			int L=GetSNMPLength(ref Packet,ref Pos);
			try
			{
				int year=Packet[Pos]*256+Packet[Pos+1];
				int month=Packet[Pos+2];
				int day=Packet[Pos+3];
				if(year<=DateTime.Now.Year+1 && year>1990 && month<13 && day<32)
				{
					int h=Packet[Pos+4];
					int m=Packet[Pos+5];
					int s=Packet[Pos+6];
					int ms=Packet[Pos+7];
					string RetValDate=year+"-"+(month<10?"0":"")+month+"-"+(day<10?"0":"")+day+" "+(h<10?"0":"")+h+":"+(m<10?"0":"")+m+":"+(s<10?"0":"")+s+"."+ms;
					Pos+=L;
					return RetValDate;
				}
			}
			catch{}
            string RetValBinary = "";
			// Is this a BCD encoded MAC address?
            if (L <= 8)
            {
                for (int i = Pos; i < Pos + L - 1; i++)
                {
                    if (Packet[i] < 0x20)
                    {
                        RetValBinary = BitConverter.ToString(Packet, Pos, L);
                        break;
                    }
                }
            }
            if (RetValBinary == "")
            {
                RetValBinary = System.Text.Encoding.ASCII.GetString(Packet, Pos, L);
            }

			Pos+=L;
			return RetValBinary;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve a NULL value from packet stream
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>NULL value</returns>
		private string GetSNMPNull(ref byte[] Packet,ref int Pos)
		{
			if(Packet[Pos++] != (byte)SnmpType.Null) throw (new Exception("ASN.1 Null expected."));
			Pos++;
			return "";		
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve an object identifier
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>Object identifier</returns>
		private string GetSNMPObjectID(ref byte[] Packet,ref int Pos)
		{
			if(Packet[Pos++] != (byte)SnmpType.ObjectIdentifier) throw (new Exception("ASN.1 ObjectID expected."));
			int L=(int)GetSNMPLength(ref Packet,ref Pos);
			string RetVal="";
			for(int i=Pos;i<Pos+L;i++)
			{
				// Subindex 0
				int N=0;
				while(true)
				{
					byte X=Packet[i];
					N=(N << 7)+(X & 0x7f);
					if(X>0x7f) i++;
					else break;
				}
				if(RetVal!="")RetVal+=".";
				RetVal+=N;
			}
			if(RetVal.StartsWith("43")) RetVal="1.3"+RetVal.Substring(2);
			Pos+=L;
			return RetVal;
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve a sequence
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <param name="Tag">Required tag value</param>
		/// <returns>Length</returns>
		private int GetSNMPSequence(ref byte[] Packet,ref int Pos,int Tag)
		{
			if(Packet[Pos++]!=(byte)Tag) throw(new Exception("ASN.1 "+String.Format("0x{0:x}",Tag)+" expected."));
			return GetSNMPLength(ref Packet,ref Pos);
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve IP address
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>IP address</returns>
		private string GetSNMPIPAddress(ref byte[] Packet,ref int Pos)
		{
			if(Packet[Pos++] != (byte)SnmpType.IPAddress) throw (new Exception("ASN.1 IPAddress expected."));
			int L=GetSNMPLength(ref Packet,ref Pos);
			string RetVal="";
			for(int i=0;i<L;i++)
			{
				if(RetVal!="") RetVal+=".";
				RetVal+=Packet[Pos++];
			}
			return RetVal;			
		}
		// ---------------------------------------------------------
		/// <summary>
		/// Internal. Retrieve Hexadecimal type variable
		/// </summary>
		/// <param name="Packet">Packet byte stream</param>
		/// <param name="Pos">Packet pointer</param>
		/// <returns>Hexadecimal string</returns>
		private string GetSNMPBinary(ref byte[] Packet,ref int Pos)
		{
			Pos++;
			int L=GetSNMPLength(ref Packet,ref Pos);
			string RetVal=BitConverter.ToString(Packet,Pos,L);
			Pos+=L;
			return RetVal;
		}
	}
}
