/*
 * Holds one event record as four plain settable values, Id, FolderId, EventId and Description,
 * with no checks and no defaults beyond the zero and null of their types.
 */
namespace renrorel.DbStructure
{
    public class EventInfo
    {
        private int m_id;
        private int m_folderId;
        private string m_description;
        private int m_eventId;

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public int FolderId
        {
            get { return m_folderId; }
            set { m_folderId = value; }
        }
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public int EventId
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }
    }
}
