/*
 * Hands out increasing ids for one table, starting just above the largest id found when the
 * instance is built. The query runs only in the constructor; after that the counter lives in
 * memory.
 */
using System;
using System.Data.Odbc;

namespace renrorel.DatabaseCaching
{
    public class CodeAutoNumber
    {
        private string m_tableName;
        private int m_value;
        

        public CodeAutoNumber(string tableName)
        {
            m_tableName = tableName;
            using (OdbcCommand cmd = new OdbcCommand("select max([id]) from " +
                tableName, Config.OdbcConnection()))
            {
                try
                {
                    object val = cmd.ExecuteScalar();
                    // An empty table gives DBNull, so the counter starts at 0 and Generate first
                    // returns 1. With a largest id of 41, Generate first returns 42.
                    m_value = val is DBNull ? 0 : (int)val;
                }
                catch (Exception exc)
                {

                    LANDETROLog.LogError("Unexpected exception: {0}", exc.Message);
                    throw;
                }

            }
        }
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }
       
        public int Generate()
        {           
            m_value++;            
            return m_value;
        }
    }
}
