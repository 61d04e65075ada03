/*
 * Receives syslog messages over UDP and TCP, parses them against configured schemas into event
 * rows, and hands the rows to the logic layer in batches. Data flows through two queues.
 * UDPListener and the per-connection TCPWorker threads pass each message to
 * QueueMessageForParsing, which fills m_incomingMessages. ParsingThread drains that queue through
 * ParseMessage into m_parsedMessages, and ProcessingThread sends those rows on in batches. Each
 * queue is locked on itself. The running flags tie the stages together: the parsing and processing
 * threads exit only once both flags are false and their own queue is empty, so StartListening
 * starts the servers before those threads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO;

using renrorel;
using renrorel.SyslogConfig;
using renrorel.ComputersSettings;
using renrorel.Performance;

using DLib.v2;
using DLibCommon.Row;
using MiscUtils.Sync;

using Logic;
using SyslogCollectorPlugin;

namespace CollectorEngine
{
    public class CollectorEngine
    {
        #region Constants
        /// <summary>
        /// Used twice as a limit of 102400 entries: QueueMessageForParsing drops new messages once
        /// the incoming queue exceeds it, and ParsingThread stops parsing while more than this many
        /// rows wait in the parsed queue.
        /// </summary>
        private const int OVERLOAD_WARNING = 102400; // max incoming message count, drop 'em all after that, from miniture testing
        private const byte CR = 13;
        private const byte LF = 10;
        private const int LOG_FREQUENCY = 100; // log total message count at every X messages
        private const int SOCKET_TIMEOUT = 3000; // three seconds
        private const int MAX_BURST_PACKAGES = 500; // the maximum length of the queue of pending connections
        /// <summary>
        /// Besides capping each batch at 1000 rows in ProcessingThread, this value is also the
        /// sleep in milliseconds of the parsing and processing loops and the interval between
        /// overload notifications.
        /// </summary>
        private const int DROWS_PER_INSERT = 1000;

        private const int RECEIVE_BUFFER = 10 * 1024 * 1024; // 10 MB
        /// <summary>
        /// ParseMessage relies on this mapping: it turns the stored string back into the original
        /// bytes with GetBytes before decoding them with the real code page.
        /// </summary>
        private static readonly Encoding RECEIVED_BYTES = Encoding.GetEncoding(28591); // one char per received byte, decoded when parsed
        #endregion

        private string m_TCPThreadName = "syslog tcp thread";
        private string m_UDPThreadName = "syslog udp thread";
        /// <summary>
        /// The keep flags ask a listener loop to continue; the is flags report that a listener is
        /// alive. The is flags are set in the Start methods and cleared in the listeners' finally
        /// blocks, and the Stop methods wait on them.
        /// </summary>
        private bool m_keepUDPServerRunning;
        private bool m_isUDPServerRunning;
        private bool m_keepTCPServerRunning;
        private bool m_isTCPServerRunning;

        /// <summary>
        /// True from the moment a Start method sets its flag until the listener thread's finally
        /// block clears it, including the time a listener spends failing to bind.
        /// </summary>
        public bool IsListening
        {
            get
            {
                return m_isTCPServerRunning || m_isUDPServerRunning;
            }
        }

        /// <summary>
        /// Helper class to hold received messages prior to parsing
        /// </summary>
        public class ReceivedMessage
        {
            /// <summary>
            /// Holds the sender's IP address, or the computer name when QueueMessageForParsing can
            /// resolve it; ParseMessage uses it to look up the code page and parse schema.
            /// </summary>
            public String Machine;
            /// <summary>
            /// Holds the raw bytes as one char each until ParseMessage overwrites it with the
            /// decoded text.
            /// </summary>
            public String Message;
        }

        /// <summary>
        /// Holds some parsed content from syslog message before parsing against regex
        /// </summary>
        public class PreParsedMessage
        {
            /// <summary>
            /// When false, the remaining fields keep their defaults and ParseMessage skips the
            /// message.
            /// </summary>
            public bool IsOK;
            public int Severity;
            public int Facility;
            /// <summary>
            /// Facility and severity joined by a dot, such as "4.2"; each format's PriorityRegex is
            /// matched against this string.
            /// </summary>
            public String DotPriority;
            /// <summary>
            /// Text after the closing '&gt;' of the priority, with trailing NUL characters removed.
            /// </summary>
            public String Message;
        }

        /// <summary>
        /// Filled by the receiver threads and drained by ParsingThread; filled by m_parsedMessages'
        /// producer ParseMessage and drained by ProcessingThread for the second queue. Both are
        /// locked on themselves.
        /// </summary>
        Queue<ReceivedMessage> m_incomingMessages;
        Queue<DRow> m_parsedMessages;
        Thread m_TCPThread;
        Thread m_UDPThread;
        Thread m_processingThread;
        Thread m_parsingThread;

        /// <summary>
        /// Schema list indexed by the number from GetSyslogParseSchema; index 0 also names the
        /// fallback rows for unparsed messages.
        /// </summary>
        SchemaCollection m_schemaCollection;
        
        public CollectorEngine()
        {
            try
            {
               // If loading throws, the field stays null and the engine is still built;
               // ParseMessage then throws on each message, and ParsingThread logs it.
               m_schemaCollection = SchemaCollection.Instance;
            }
            catch
            {
                LANDETROLog.LogInfo("Deserialization of syslog schemas failed.");
            }
            m_keepUDPServerRunning = false;
            m_isUDPServerRunning = false;
            m_keepTCPServerRunning = false;
            m_isTCPServerRunning = false;
            
            m_TCPThread = null;
            m_UDPThread = null;

            m_incomingMessages = new Queue<ReceivedMessage>();
            m_parsedMessages = new Queue<DRow>();
        }

        /// <summary>
        /// Parses raw syslog message for metadata
        /// </summary>
        /// <param name="message">Raw syslog message</param>
        /// <returns>Message with metadata</returns>
        public PreParsedMessage PreParseMessage(String message)
        {
            // Both searches find the first occurrence, so the priority must be the very first
            // character sequence of the message.
            int idxPrioStart = message.IndexOf("<");
            int idxPrioEnd = message.IndexOf(">");
            PreParsedMessage ret = new PreParsedMessage{ IsOK = false };
            // Requires '<' at index 0 and a later '>'. A message such as "x<13>..." or one without
            // '>' leaves IsOK false.
            if (idxPrioStart == 0 && idxPrioStart < idxPrioEnd)
            {
                
                // For "<34>text" this takes "34"; for "<>" it takes an empty string, which fails
                // TryParse and leaves IsOK false.
                String valueStr = message.Substring(1, idxPrioEnd - 1);
                int val;
                if (int.TryParse(valueStr, out val))
                {
                    ret.IsOK = true;
                    // The priority packs facility times eight plus severity: 34 gives facility 4,
                    // severity 2 and DotPriority "4.2".
                    ret.Facility = val / 8;
                    ret.Severity = val % 8;
                    ret.DotPriority = String.Format("{0}.{1}", ret.Facility, ret.Severity);
                    // trim trailing null characters from message
                    ret.Message = message.Substring(idxPrioEnd + 1).TrimEnd('\0');
                }
            }
            return ret;
        }

        /// <summary>
        /// Keyed by the pattern text, so each distinct pattern is compiled once. Patterns that fail
        /// to compile are never stored and are retried, and logged again, on every call.
        /// </summary>
        Dictionary<String, Regex> m_regexCache = new Dictionary<string, Regex>();

        /// <summary>
        /// Returns regex from cache, creates one of it does not exist
        /// </summary>
        /// <param name="regex"></param>
        /// <returns></returns>
        private Regex GetRegex(String regex)
        {
            // syslog.xml could be changed at runtime
            // even regex could be syntactically incorrect, so handle potential exception
            // if exception occurs return catchall regex
            try
            {
                // The constructor throws for an invalid pattern before the assignment, which is
                // why a failing pattern never enters the cache.
                if (!m_regexCache.ContainsKey(regex))
                {
                    m_regexCache[regex] = new Regex(regex);
                }
                return m_regexCache[regex];
            }
            catch(Exception e)
            {
                LANDETROLog.LogError("Exception when initializing regex for string {0}, returning catchall regex", regex );
                LANDETROLog.LogException(e);
                // The recursion ends after one level because ".*" compiles. An invalid
                // PriorityRegex therefore matches every priority, and an invalid Regex matches
                // every message but yields no named groups.
                return GetRegex(".*"); // catch all regex could not fail
            }
        }
        
        /// <summary>
        /// Creates base row for syslog events
        /// </summary>
        /// <param name="msg">Received message</param>
        /// <param name="ppMsg">Parsed message</param>
        /// <returns></returns>
        private DRow NewRow(ReceivedMessage msg, PreParsedMessage ppMsg)
        {
            // Each row gets the same base values. Schema fields set afterwards by SetField can
            // overwrite columns of the same name.
            DRow row = DLibAPI.MainDBaseGetRow("events");
            row.SetValue("monitored machine", msg.Machine);
            row.SetValue("log format", "syslog");
            row.SetValue("event id", -1);
            // Date and time come from two separate reads of the local clock.
            row.SetValue("date", DateTime.Now);
            row.SetValue("time", DateTime.Now);
            row.SetValue("severity", ppMsg.Severity);
            row.SetValue("facility", ppMsg.Facility);
            row.SetValue("message", ppMsg.Message);
            return row;
        }

        /// <summary>
        /// Sets value of a field in the row
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="value"></param>
        /// <param name="row"></param>
        /// <remarks>Ignores fields with invalid type and name</remarks>
        private void SetField(Field fieldInfo, String value, DRow row)
        {
            // Only a column that already exists is type-checked; a field whose name is not a
            // column still goes on to SetValue.
            if (row.TableInfo.HasCol(fieldInfo.Name))
            {
                // filed exist
                // check if type is valid
                if (fieldInfo.Type != row.TableInfo.GetColumnType(row.TableInfo.GetColNoByName(fieldInfo.Name)))
                {
                    LANDETROLog.LogWarning("Field {0} arleady exist in db and type do not match, ignoring ...", fieldInfo.Name);
                    return;
                }
            }

            // Only DateTime, Int32 and String field types are written; any other TypeCode leaves
            // the row unchanged.
            if (fieldInfo.Type == TypeCode.DateTime)
            {
                DateTime date;
                if (!DateTime.TryParse(value, out date))
                {
                    // An unparsable date falls back to the current UTC time, while the base row's
                    // date and time use local time.
                    date = DateTime.UtcNow;
                }
                row.SetValue(fieldInfo.Name, date);
            }
            else if (fieldInfo.Type == TypeCode.Int32)
            {
                int intVal;
                if (!int.TryParse(value, out intVal))
                {
                    // An unparsable number is stored as 0, so it cannot be told apart from a real
                    // zero.
                    intVal = 0;
                }
                row.SetValue(fieldInfo.Name, intVal);
            }
            else if (fieldInfo.Type == TypeCode.String)
            {
                row.SetValue(fieldInfo.Name, value);
            }
        }

        /// <summary>
        /// Parses message and queues the resulting row for processing
        /// </summary>
        public void ParseMessage(ReceivedMessage msg)
        {
            // Decoding happens here rather than on receipt because the code page depends on the
            // sender, which is known only after QueueMessageForParsing resolves the machine name.
            if (ComputersManager.DecodeMBCS(msg.Machine))
            {
                try
                {
                    // received bytes -> the computer's code page
                    Encoding ACP = Encoding.GetEncoding(ComputersManager.ComputerCodepage(msg.Machine));
                    // This recovers the exact received bytes, which are then decoded with the
                    // computer's code page. If that fails, the message keeps its one-char-per-byte
                    // form.
                    byte[] temp = RECEIVED_BYTES.GetBytes(msg.Message);
                    msg.Message = ACP.GetString(temp);
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
            }
            else
            {
                // Without per-computer decoding, bytes above 127 become '?' under the ASCII
                // encoding's replacement fallback.
                msg.Message = Encoding.ASCII.GetString(RECEIVED_BYTES.GetBytes(msg.Message));
            }

            // The schema lookup runs before the IsOK test, but a message whose priority does not
            // parse still yields no row.
            PreParsedMessage ppMessage = PreParseMessage(msg.Message);
            int schema = ComputersManager.GetSyslogParseSchema(msg.Machine);
            // A negative schema number selects schema 0, the same schema that names fallback rows.
            if (schema < 0) // no schema set for the computer: the first one, unparsed
                schema = 0;

            if (!ppMessage.IsOK)
            {
                LANDETROLog.LogError("Invalid syslog message, skipping.");
                return;
            }

            // An index past the end of the list drops the message with an error instead of falling
            // back to schema 0.
            if (m_schemaCollection.Schemas.Count <= schema)
            {
                LANDETROLog.LogError("Invalid parse schema.");
                return;
            }

            SyslogParseSchema sch = m_schemaCollection.Schemas[schema];
            int i = 0;

            // Formats are tried in list order and the first one that matches both priority and
            // text wins, so the order in the schema decides which one applies.
            for (; i < sch.Formats.Count; ++i)
            {
                try
                {
                    Format format = sch.Formats[i];
                    // The priority filter is checked first; the message regex runs only for
                    // formats whose PriorityRegex matches DotPriority.
                    Regex re = GetRegex(format.PriorityRegex);
               
                    Match m = re.Match(ppMessage.DotPriority);
                    if (m.Success)
                    {
                        Match match = null;
                        Regex r = GetRegex(format.Regex);
                        try
                        {
                            match = r.Match(ppMessage.Message);
                        }
                        catch (Exception e)
                        {
                            // probably stack overflow, since base regex provided by us does not fail ~99%
                            // there is no simple way to limt stack with .net managed code, so return safe value
                            LANDETROLog.LogExceptionEx("Unexpected exception when parsing regex: ", e);
                            // A failing match moves on to the next format rather than dropping the
                            // message.
                            continue;
                        }

                        if (match.Success)
                        {
                            // The index i in the log name is the position of the winning format,
                            // so schema "S" matched by its third format gives "S#2".
                            DRow row = NewRow(msg, ppMessage);
                            // log name in format schemaName#formatIndex
                            row.SetValue("log name", String.Format("{0}#{1}", sch.SchemaName, i));

                            // Fields are defined per schema, not per format. Each one reads the
                            // group of the same name, and groups that did not take part in the
                            // match are skipped.
                            foreach (Field f in sch.Fields)
                            {
                                // A group name absent from the regex yields an unsuccessful group,
                                // so the field is skipped rather than failing.
                                var g = match.Groups[f.GroupName];
                                if (g.Success)
                                {
                                    SetField(f, g.Value, row);
                                }
                            }

                            // The lock is needed because ProcessingThread dequeues from this queue
                            // on its own thread.
                            lock (m_parsedMessages)
                            {
                                m_parsedMessages.Enqueue(row);
                            }

                            // Returning here skips the fallback row, so each message yields
                            // exactly one row.
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    // invalid format - report and continue
                    LANDETROLog.LogError("Error when processing format {0} for schema {1} - message is {2}", i, sch.SchemaName, msg.Message);
                    LANDETROLog.LogException(e);
                    continue;
                }
            }


            // Reached when no format matched or every format failed. The message is still stored,
            // with only the base columns set.
            LANDETROLog.LogWarning("Could not parse message with specified schema '{0}', using simple schema(unparsed message).", sch.SchemaName);
            // perform simple parsing
            DRow row2 = NewRow(msg, ppMessage);
            // The fallback name always uses schema 0 and index 0, even when the computer's own
            // schema was a different one.
            row2.SetValue("log name", String.Format("{0}#{1}", m_schemaCollection.Schemas[0].SchemaName, 0));
            lock (m_parsedMessages)
            {
                m_parsedMessages.Enqueue(row2);
            }
        }

        /// <summary>
        /// Thread function, dequeues messages queued by UDP and TCP listening threads, parses, creates DRows, stores them in messageQueue for processing thread
        /// </summary>
        public void ParsingThread()
        {
            // Draining continues after both servers stop, so messages already queued are parsed
            // before the thread exits.
            while (m_isUDPServerRunning || m_isTCPServerRunning || m_incomingMessages.Count > 0)
            {
                // this thread stops when there are no new incoming messages AND servers are not running
                while (m_incomingMessages.Count > 0)
                {
                    // additional protection - don't parse while there are too many unprocessed messages
                    if (m_parsedMessages.Count > OVERLOAD_WARNING)
                    {
                        // Backpressure: once more than 102400 rows await processing, the thread
                        // sleeps one second, leaves the inner loop, and sleeps again before it
                        // checks once more.
                        LANDETROLog.LogInfo("We arleady have {0} parsed messages, parsing is delayed until some of them are processed.", m_parsedMessages.Count);
                        Thread.Sleep(DROWS_PER_INSERT);
                        break;
                    }

                    ReceivedMessage msg;
                    // Only the dequeue is locked, so receiver threads can keep enqueuing while a
                    // message is being parsed.
                    lock (m_incomingMessages)
                    {
                        msg = m_incomingMessages.Dequeue();
                    }

                    try
                    {
                        // Each message is parsed in its own try block, so one bad message is
                        // logged without stopping the thread.
                        ParseMessage(msg);
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogError("Error parsing message {0}:{1}", msg.Machine, msg.Message);
                        LANDETROLog.LogException(e);
                    }
                }

                LANDETROLog.LogInfo("Waiting for messages to parse");
                Thread.Sleep(DROWS_PER_INSERT);
            }
            // Clearing the field lets the next StartListening start a new parsing thread once this
            // one has drained and exited.
            m_parsingThread = null;
        }

        /// <summary>
        /// Collects parsed rows into batches of at most 1000, posts a notification for the GUI, and
        /// passes each batch to LogicProcessor.ProcessEventsAsync. It runs until both servers are
        /// stopped and the parsed queue is empty.
        /// </summary>
        public void ProcessingThread()
        {

            // One list is reused for every batch and cleared after each hand-off.
            List<DRow> MessageBucket = new List<DRow>();
            while (m_isTCPServerRunning || m_isUDPServerRunning || m_parsedMessages.Count > 0 )
            {
                lock (m_parsedMessages)
                {
                    // The lock is held for the whole batch, so ParseMessage waits to enqueue while
                    // a batch is being collected.
                    while (m_parsedMessages.Count > 0)
                    {
                        // optimize network traffic, just wait a few ms :)
                        PerformanceAdjust.Delay();

                        MessageBucket.Add( m_parsedMessages.Dequeue());
                        // With 2500 rows pending, the loop sends 1000, 1000 and then 500, one
                        // batch per pass, with a one-second sleep between passes.
                        if (MessageBucket.Count >= DROWS_PER_INSERT)
                        {
                            break;
                        }
                    }
                }

                if (MessageBucket.Count > 0)
                {
                    LANDETROLog.LogInfo("Sending {0} messages to logic, {1} messages left to process", MessageBucket.Count, m_parsedMessages.Count);

                    // create notification for GUI
                    String message = String.Format(Resources.ID_SYSLOG_MESSAGES_PROCESSED, MessageBucket.Count);
                    // The notification carries only the batch count; machine and job fields are
                    // fixed strings.
                    monitorop.MonitorData.Message notification = new monitorop.MonitorData.Message();
                    notification.JobId = "syslog server";
                    notification.LogName = "syslog";
                    notification.Machine = "N/A";
                    notification.MessageText = message;
                    notification.Source = monitorop.MonitorData.MessageSource.Syslog;
                    notification.TimeStamp = DateTime.Now;
                    notification.Type = monitorop.MonitorData.MessageType.Error_Report;
                    monitorop.MonitorDataManager.AddNotificationObject(notification);

                    LANDETROLog.LogInfo("Sending {0} messages to logic.", MessageBucket.Count);                    
                    LogicProcessor.ProcessEventsAsync(MessageBucket);
                    MessageBucket.Clear();
                }

                LANDETROLog.LogInfo("Waiting for messages to process ...");
                // A sleep of 1000 ms between passes, using the batch-size constant.
                Thread.Sleep(DROWS_PER_INSERT);
            }

            // Cleared on exit so that StartListening can start a new processing thread.
            m_processingThread = null;
        }

        /// <summary>
        /// Thread function, sets up a UDP socket to listen for syslog communications    
        /// </summary>
        public void UDPListener()
        {
            // Setting the flag before the try means the finally block always clears it, even when
            // the bind fails; StopUDPServer's wait then ends.
            Socket udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            m_isUDPServerRunning = true;
            try
            {
                // The three-second value applies to UDP receives.
                udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, SOCKET_TIMEOUT);
                udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, RECEIVE_BUFFER);

                // Binds to every IPv4 interface on the port stored by StartUDPServer.
                IPEndPoint ipep = new IPEndPoint(IPAddress.Parse("0.0.0.0"), UDPPort);
                udpSocket.Bind(ipep);

                LANDETROLog.LogInfo("Listening for events on UDP.");
                
                IPEndPoint senderEP = new IPEndPoint(IPAddress.Any, 0);
                EndPoint endPoint = (EndPoint)senderEP;

                byte[] receivedData = new byte[1024];
                int szReceived = 0;

                int messagesRecieved = 0;

                // This object is kept reachable for the whole receive loop by the GC.KeepAlive
                // call after it.
                SafeMutex running = new SafeMutex(SafeMutex.SYSLOG_SERVER_UDP);

                while (m_keepUDPServerRunning)
                {
                    // Polls for one second (the argument is in microseconds), so a cleared
                    // m_keepUDPServerRunning is noticed within about a second.
                    if (udpSocket.Poll(1000000, SelectMode.SelectRead))
                    {
                        // Datagrams longer than 1024 bytes are read whole and then truncated: a
                        // 1500-byte datagram keeps its first 1024 bytes.
                        if (udpSocket.Available > receivedData.Length)
                        {
                            byte[] largeDatagram = new byte[udpSocket.Available];
                            szReceived = udpSocket.ReceiveFrom(largeDatagram, ref endPoint);
                            System.Buffer.BlockCopy(largeDatagram, 0, receivedData, 0, 1024);
                            szReceived = 1024;
                        }
                        else
                        {
                            szReceived = udpSocket.ReceiveFrom(receivedData, ref endPoint);
                        }
                    }
                    else
                    {
                        // No data within the second: yield the time slice and test the keep flag
                        // again.
                        Thread.Sleep(0);
                        continue;
                    }
                    // Decoding happens before the size check; a zero count gives an empty string
                    // that is only logged.
                    String receivedMessage = RECEIVED_BYTES.GetString(receivedData, 0, szReceived);
                    if (szReceived <= 0)
                    {
                        LANDETROLog.LogInfo("Recieved invalid datagram.");
                    }
                    else
                    {
                        // The sender address becomes the machine name unless
                        // QueueMessageForParsing maps it to a known computer name.
                        String ipAddress = ((IPEndPoint)endPoint).Address.ToString();
                        QueueMessageForParsing(receivedMessage, ipAddress);
                        ++messagesRecieved;
                        if (messagesRecieved % LOG_FREQUENCY == 0)
                        {
                            LANDETROLog.LogInfo("{0} messages received this session.", messagesRecieved);
                        }
                    }
                }
                // Keeps the object created above from being collected before the loop ends.
                GC.KeepAlive(running);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            finally
            {
                // Closing in finally releases the port, so a restart on the same or a new port can
                // bind again.
                if(udpSocket.IsBound)
                {
                    udpSocket.Close();
                }
                // StopUDPServer spins on this flag, and the parsing and processing threads use it
                // as a reason to keep running.
                m_isUDPServerRunning = false;
            }
        }

        /// <summary>
        /// m_owCount spaces out overload notifications; m_msgCount paces the queue-length log line.
        /// Neither is reset when an overload ends.
        /// </summary>
        int m_owCount = 0;
        int m_msgCount = 0;
        /// <summary>
        /// Shared entry point for the UDP listener and every TCP worker thread, so it can run on
        /// several threads at once.
        /// </summary>
        private void QueueMessageForParsing(String message, String computer)
        {
            // The list test runs on the raw sender address, before any name lookup.
            if (!Logic.LogicProcessor.TestWhiteBlackListForSyslog(computer))
            {
                LANDETROLog.LogInfo("Message from computer {0} did not passed black/white list test and will be discarded.", computer);
                return;
            }

            // With more than 102400 messages waiting, new messages are discarded, not queued.
            if (m_incomingMessages.Count > OVERLOAD_WARNING)
            {
                // send a message every DROWS_PER_INSERT overloads
                if (m_owCount % DROWS_PER_INSERT == 0)
                {
                    // A notification is posted for the 1st, 1001st, 2001st and so on dropped
                    // message: the counter starts at 0, is reset to 0 on each notification, and
                    // then counts up to 1000.
                    String message1 = Resources.ID_SYSLOG_ERROR_OVERLOAD;
                    monitorop.MonitorData.Message notification = new monitorop.MonitorData.Message();
                    notification.JobId = "N/A";
                    notification.LogName = "Syslog";
                    notification.Machine = "N/A";
                    notification.MessageText = message1;
                    notification.Source = monitorop.MonitorData.MessageSource.Syslog;
                    notification.Type = monitorop.MonitorData.MessageType.Error;
                    monitorop.MonitorDataManager.AddNotificationObject(notification);
                    m_owCount = 0;
                }
                ++m_owCount;
                LANDETROLog.LogWarning("Syslog collector is receiving more messages than it can process, messages are beeing discarded.");
                return;
            }

            // When the address maps to a known computer, the name replaces the IP, and
            // ParseMessage's code-page and schema lookups then use that name.
            if (ComputersManager.IsIp(computer))
            {
                if (ComputersManager.GetComputerName(computer) != null)
                    computer = ComputersManager.GetComputerName(computer);
            }

            // The counter increments inside the lock, so concurrent receiver threads do not lose
            // counts.
            lock (m_incomingMessages)
            {
                m_incomingMessages.Enqueue(new ReceivedMessage { Message = message, Machine = computer });
                ++m_msgCount;
                if (m_msgCount % LOG_FREQUENCY == 0)
                {
                    LANDETROLog.LogInfo("{0} messages are queued for processing.", m_incomingMessages.Count);
                }
            }
        }


        /// <summary>
        /// Function starts the udp server thread if it isn't running    
        /// </summary>
        public void StartUDPServer(int port)
        {
            // The lock on this string field serializes UDP start and stop. StopUDPServer, called
            // inside it, takes the same lock again, which Monitor allows on one thread.
            lock (m_UDPThreadName)
            {
                LANDETROLog.LogInfo("Attempting to start syslog udp server.");
                // we need to restart the UDP (wizard sets it DURING listening), TCP is fine since it's connection based
                if (UDPPort != port)
                {
                    // UDPPort starts at 0, so the first start on a non-zero port also comes
                    // through here; StopUDPServer then only logs that the server is not running.
                    LANDETROLog.LogInfo("New port detected, ensuring server is stopped.");
                    StopUDPServer();
                }

                // The port is stored before the thread starts because UDPListener reads UDPPort
                // when it binds.
                UDPPort = port;

                // If a listener thread failed to bind and exited, this field stays non-null and no
                // new thread starts until StopUDPServer clears it.
                if (m_UDPThread == null)
                {
                    m_keepUDPServerRunning = true;
                    m_UDPThread = new Thread(new ThreadStart(UDPListener));
                    m_UDPThread.Name = m_UDPThreadName;
                    m_isUDPServerRunning = true; // before the parsing and processing threads test it
                    m_UDPThread.Start();
                }
                else
                {
                    LANDETROLog.LogInfo("Syslog UDP server already running.");
                }
            }
        }
        
        /// <summary>
        /// Function stops the UDP server thread if it's running    
        /// </summary>
        public void StopUDPServer()
        {
            // Blocks the caller until the listener's finally block has run, which takes up to
            // about a second because of the poll interval.
            lock (m_UDPThreadName)
            {
                LANDETROLog.LogInfo("Attempting to stop syslog UDP server.");
                if (m_UDPThread != null)
                {
                    m_keepUDPServerRunning = false;
                    LANDETROLog.LogInfo("Waiting for UDP server to stop.");
                    // Sleeps in 100 ms steps, reusing the logging-frequency constant, until
                    // UDPListener reports it has stopped.
                    while (m_isUDPServerRunning)
                    {
                        Thread.Sleep(LOG_FREQUENCY);
                    }
                    m_UDPThread = null;
                }
                else
                {
                    LANDETROLog.LogInfo("Syslog UDP server is not running.");
                }
            }
        }


        /// <summary>
        /// Runs on its own thread for each accepted TCP connection. It splits the byte stream into
        /// messages at CR or LF and queues each one for parsing.
        /// </summary>
        public void TCPWorker(Object sock)
        {
            try
            {
                Socket socket = (Socket)sock;
                IPEndPoint ip = (IPEndPoint)socket.RemoteEndPoint;
                // The two-second receive timeout only applies if Receive blocks; Receive is called
                // only after Poll reports readable data.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);
                LANDETROLog.LogInfo("Just conencted with {0} at {1}.", ip.Address, ip.Port);
                // len counts the bytes of the current message in receivedData. It persists across
                // Receive calls, so a message split over several reads is joined.
                int received = 0, len = 0;
                byte[] receivedData = new byte[1024];
                byte[] sockRecDat = new byte[1024];
                // Set after an oversized message is cut off, so the rest of that line is
                // discarded.
                bool ignoreRest = false;
                String partialInput = String.Empty;

                // Workers test the keep flag on their own; StopTCPServer waits only for the
                // listener, not for these threads.
                while (m_keepTCPServerRunning)
                {
                    // Signal says we got no data on this connection, or
                    if (!socket.Connected)
                    {
                        LANDETROLog.LogInfo("Client disconected.");
                        break;
                    }
                    // The client sent us something
                    else if (socket.Poll(1000000, SelectMode.SelectRead))
                    {
                        // A zero-byte read means the peer closed the connection.
                        received = socket.Receive(sockRecDat);
                        LANDETROLog.LogInfo("Received = {0}", received.ToString());
                        if (0 == received)
                        {
                            LANDETROLog.LogInfo("Zero sized data received - socket disconnected, stopping thread.");
                            break;
                        }
                    }
                    // I want incumbant thread action, I mean waiting.
                    else
                    {
                        LANDETROLog.LogInfo("Waiting for messagess ...");
                        continue;
                    }

                    // Walks each byte of the chunk just read; message boundaries may fall anywhere
                    // in it.
                    for (int i = 0; i < received; ++i)
                    {
                        // the rest of an oversized message is skipped up to its line end, then next message
                        if (ignoreRest)
                        {
                            // Skipping ends on the first CR or LF, which is itself consumed. A
                            // 1100-byte line therefore yields its first 1024 bytes, and the other
                            // 76 are dropped.
                            ignoreRest = sockRecDat[i] != CR && sockRecDat[i] != LF;
                            continue;
                        }

                        // sequental CR, LF or CRLF or some shit.
                        if (len == 0 && (sockRecDat[i] == CR || sockRecDat[i] == LF))
                        {
                            continue;
                        }

                        // Any CR or LF ends a message, so CRLF yields one message and the LF is
                        // then skipped as an empty line.
                        if (sockRecDat[i] == CR || sockRecDat[i] == LF)
                        {
                            String ip1 = ip.Address.ToString();
                            partialInput += RECEIVED_BYTES.GetString(receivedData, 0, len );
                            QueueMessageForParsing(partialInput, ip1);
                            partialInput = String.Empty;
                            len = 0;
                        }
                        else
                        {
                            // Bytes of a final line with no CR or LF are still here when the loop
                            // ends, and they are not queued.
                            receivedData[len] = sockRecDat[i];
                            ++len;
                        }

                        // A message reaching 1024 bytes is queued at once, even without a line
                        // end.
                        if (1024 == len)
                        {
                            LANDETROLog.LogWarning("Oversized message detected!");
                            String ip1 = ip.Address.ToString();
                            partialInput += RECEIVED_BYTES.GetString(receivedData, 0, len);
                            QueueMessageForParsing(partialInput, ip1);
                            partialInput = String.Empty;
                            len = 0;
                            ignoreRest = true;
                        }
                    }

                    // we may have a lot of pending input if everything is sent in a full frame
                    if (partialInput.Length > 10 * 1024)
                    {
                        String ip1 = ip.Address.ToString();
                        QueueMessageForParsing(partialInput, ip1);
                        partialInput = String.Empty;
                    }
                }
                // Reached when the keep flag clears, the socket reports disconnected, or a
                // zero-byte read occurs.
                LANDETROLog.LogInfo("Client disconected.");
            }
            catch (Exception e)
            {
                LANDETROLog.LogExceptionEx("Exception when collecting tcp messages, aborting collection: ", e);
                return;
            }
        }


        /// <summary>
        /// Thread function, sets up a socket to listen for syslog communications    
        /// </summary>
        public void TCPListener()
        {
            // Unlike the UDP listener, this binds to IPAddress.Any directly.
            IPEndPoint ipep = new IPEndPoint(IPAddress.Any, TCPPort);

            Socket tcpSocket = new Socket(AddressFamily.InterNetwork,
                                    SocketType.Stream,
                                    ProtocolType.Tcp);

            m_isTCPServerRunning = true;
            try
            {
                tcpSocket.Bind(ipep);
                // The backlog is 500 pending connections.
                tcpSocket.Listen(MAX_BURST_PACKAGES);

                LANDETROLog.LogInfo("Started listening for tcp clients.");

                SafeMutex run = new SafeMutex(SafeMutex.SYSLOG_SERVER_TCP);

                while (m_keepTCPServerRunning)
                {
                    // Polls for one second so that a cleared m_keepTCPServerRunning stops the
                    // accept loop within about a second.
                    if (tcpSocket.Poll(1000000, SelectMode.SelectRead))
                    {
                        // Each client gets a separate thread with no limit on their number, and
                        // the listener does not track them.
                        Socket client = tcpSocket.Accept();
                        Thread listener = new Thread(new ParameterizedThreadStart(TCPWorker));
                        listener.Name = "Syslog TCPWorker";
                        listener.Start((object)client);
                    }
                }
                GC.KeepAlive(run);
                LANDETROLog.LogInfo("Stopped listening for tcp clients.");
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            finally
            {
                if (tcpSocket.IsBound)
                {
                    tcpSocket.Close();
                }
                // StopTCPServer's wait loop ends when this flag is cleared.
                m_isTCPServerRunning = false;
            }
        }

        /// <summary>
        /// Function starts the tcp server thread if it isn't running
        /// </summary>
        public void StartTCPServer(int port)
        {
            // This log call runs before the lock is taken, unlike in StartUDPServer.
            LANDETROLog.LogInfo("Attempting to start syslog tcp server.");
            lock (m_TCPThreadName)
            {
                // TCPPort starts at 0, so the first start on a non-zero port calls StopTCPServer,
                // which only logs that nothing is running.
                if (port != TCPPort)
                {
                    LANDETROLog.LogInfo("New port detected, ensuring server is stopped.");
                    StopTCPServer();
                }

                TCPPort = port;

                if (m_TCPThread == null)
                {
                    m_keepTCPServerRunning = true;
                    m_TCPThread = new Thread(new ThreadStart(TCPListener));
                    m_TCPThread.Name = m_TCPThreadName;
                    m_isTCPServerRunning = true; // before the parsing and processing threads test it
                    m_TCPThread.Start();
                }
                else
                {
                    LANDETROLog.LogInfo("Syslog UDP server already running.");
                }
            }
        }
        
        /// <summary>
        /// Function stops the TCP server thread if it's running
        /// </summary>
        public void StopTCPServer()
        {
            // Blocks until TCPListener's finally block has run; connections already accepted end
            // in their own worker threads.
            lock (m_TCPThreadName)
            {
                LANDETROLog.LogInfo("Attempting to stop syslog TCP server.");
                if (m_TCPThread != null)
                {
                    m_keepTCPServerRunning = false;
                    LANDETROLog.LogInfo("Waiting for TCP server to stop.");
                    // Sleeps in 100 ms steps until the listener reports it has stopped.
                    while (m_isTCPServerRunning)
                    {
                        Thread.Sleep(LOG_FREQUENCY);
                    }
                    m_TCPThread = null;
                }
                else
                {
                    LANDETROLog.LogInfo("Syslog TCP server is not running.");
                }
            }
        }

        // launches UDP server and TCP server
        public void StartListening(bool startUDP, int udpPort, bool startTCP, int tcpPort)
        {
            // Locking the engine serializes StartListening with StopListening, so start and stop
            // sequences do not interleave.
            lock (this)
            {
                try
                {
                    // A protocol that is not requested is stopped, so each call sets the full
                    // configuration of both servers.
                    if (startUDP)
                    {
                        this.StartUDPServer(udpPort);
                    }
                    else
                    {
                        this.StopUDPServer();
                    }

                    if (startTCP)
                    {
                        this.StartTCPServer(tcpPort);
                    }
                    else
                    {
                        this.StopTCPServer();
                    }

                    // Started after the servers have set their running flags; otherwise this
                    // thread could find both flags false and an empty queue, and exit at once.
                    if (null == m_parsingThread)
                    {
                        m_parsingThread = new Thread(new ThreadStart(ParsingThread));
                        m_parsingThread.Name = "syslog parsing thread";
                        m_parsingThread.Start();
                    }

                    if (null == m_processingThread)
                    {
                        m_processingThread = new Thread(new ThreadStart(ProcessingThread));
                        m_processingThread.Name = "syslog processing thread";
                        m_processingThread.Start();
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogExceptionEx("Exception when attempting to create listening threads :", e);
                }
            }
        }

        public int UDPPort { get; set; }

        public int TCPPort { get; set; }

        /// <summary>
        /// Stops both listeners and waits for them. The parsing and processing threads are not
        /// signalled; they drain their queues and exit on their own.
        /// </summary>
        public void StopListening()
        {
            lock (this)
            {
                StopUDPServer();
                StopTCPServer();
            }
        }
    }


}
