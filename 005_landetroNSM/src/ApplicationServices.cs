/*
 * Passes text messages from any caller to the subscribers of one process-wide instance.
 * RaiseNewMessage converts the message to a string and invokes the NewMessage handlers on a
 * thread-pool thread through delegate BeginInvoke, so the caller never waits and the handlers run
 * off its thread. The user32 imports for finding windows and for posting or sending window
 * messages are declared alongside.
 */
using System;
using System.Runtime.InteropServices;

namespace landetro.NSM
{
    /// <summary>
    /// Carries only the text; the private setter fixes it after construction.
    /// </summary>
    public class MessagesEventArgs : EventArgs
    {
        public MessagesEventArgs(string message)
        {
            Message = message;
        }

        public string Message { 
            get;
            private set;
        }
    }
    /// <summary>
    /// This class takes care of NSMEndPointMessages
    /// </summary>
    public class ApplicationServices : Disposable
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern int FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        static extern IntPtr PostMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// The static Instance of the Object
        /// </summary>
        public static readonly ApplicationServices Instance = new ApplicationServices();

        /// <summary>
        /// Backing delegate for NewMessage. The explicit add and remove only combine into it, and
        /// RaiseNewMessage reads it when the background action runs, not when the action is queued.
        /// </summary>
        private EventHandler<MessagesEventArgs> _newMessageHandler = null;

        /// <summary>
        /// Raised when a new message for this application was sent
        /// </summary>
        public event EventHandler<MessagesEventArgs> NewMessage
        {

            add { _newMessageHandler += value; }
            remove { _newMessageHandler -= value; }
        }

        /// <summary>
        /// Constructor
        /// <remarks>This is a singleton so we are not going to initialize it</remarks>
        /// </summary>
        private ApplicationServices()
        {
        }

        /// <summary>
        /// Raises the NewMessage event asynchronously
        /// </summary>
        /// <param name="message">The message.</param>
        public void RaiseNewMessage(object message)
        {
            // Null messages are dropped before anything is queued, so ToString below never sees
            // null.
            if (message == null) return;

            (new Action(() =>
            {
                // Checked inside the background action, so a handler removed after the call but
                // before execution is not invoked, and with no subscribers ToString is skipped.
                var handler = _newMessageHandler;
                if (handler == null) return;

                handler(this, new MessagesEventArgs(message.ToString()));
            })).BeginInvoke(null, null);
            
        }

        /// <summary>
        /// Nothing to release: the class holds only the handler delegate.
        /// </summary>
        protected override void CleanUp()
        {

        }

    }
}
