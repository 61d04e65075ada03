/*
 * Loads one XML configuration file from the data folder and exposes three views over it, for
 * config, services and templates. All three wrap the same XmlDocument, so an edit made through any
 * of them changes the shared document. SaveUpdates writes it back to the same file.
 */
using System;
using System.IO;
using System.Xml;
using System.Resources;

namespace renrorel
{
	public class LandetroComms
	{
		public LandetroComms()
		{
			_xmlDoc = new XmlDocument();
			try
			{
				// The stored file name starts with a backslash, so plain concatenation gives a
				// path inside Config.DataFolder.
				m_xmlFile = Config.DataFolder + m_xmlFile;
				// The wrappers below keep a reference to this instance, so loading it afterwards
				// still fills what they see. If the load fails they work on an empty document and
				// only the error is logged.
				_xmlDoc = new XmlDocument();

				_Configuration	= new LandetroCommsConfig(_xmlDoc);
				_Services 		= new LandetroCommsServices(_xmlDoc);
				_Templates 		= new LandetroCommsTemplates(_xmlDoc);

				_xmlDoc.Load(m_xmlFile);
			}
			catch(Exception ex)
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
			}
		}

		public ILandetroCommsConfig Configuration	{ get { return _Configuration; } }
		public ILandetroCommsServices Services 		{ get { return _Services; } }
		public ILandetroCommsTemplates Templates 	{ get { return _Templates; } }

		/// <summary>
		/// Returns 0 after a successful save and -1 after a logged failure.
		/// </summary>
		public long SaveUpdates()
		{
			try
			{
				_xmlDoc.Save(m_xmlFile);

				return 0;
			}
			catch(Exception ex)
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
			}

			return -1;
		}

		/// <summary>
		/// Writes a copy elsewhere without changing m_xmlFile, so later SaveUpdates calls still
		/// target the original file.
		/// </summary>
		public bool SaveToAlternativeLocation( string path )
		{
			try 
			{ 
				_xmlDoc.Save( path );
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
				return false;
			}

			return true;
		}

		public string GetXMLPath( )
		{
			return m_xmlFile;
		}

		/// <summary>
		/// Last write time of the file in ticks, or 0 if reading it throws.
		/// </summary>
		public long LastWriteTime
		{
			get
			{
				try
				{
					DateTime dTime = System.IO.File.GetLastWriteTime( m_xmlFile );
					return dTime.Ticks;
				}
				catch( Exception _e )
				{
					LANDETROLog.LogError("Unexpected exception: {0}", _e.Message );
				}

				return 0;
			}
		}


		/********************************************************************************
			private members
		*/

		private XmlDocument _xmlDoc;
		private ILandetroCommsConfig _Configuration;
		private ILandetroCommsServices _Services;
		private ILandetroCommsTemplates _Templates;

        private string m_xmlFile = "\\toolcfg_gficomms.xml";
	}
}
