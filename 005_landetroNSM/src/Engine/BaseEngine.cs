/*
 * Gives monitoring checks a shared set of status texts and a lookup from socket error codes to
 * readable descriptions. The constructor runs four fixed English phrases through Ex.Translate once
 * and keeps the results in read-only properties, so every derived check carries its own copies
 * from the moment it is built. The static GetSocketError needs no instance: it maps each listed
 * System.Net.Sockets.SocketError member to one phrase passed through Ex.Translate and returns an
 * empty string for any value it does not list. Nothing is shared between instances.
 */
namespace landetro.NSM.Engine
{
    /// <summary>
    /// Abstract, so it is only ever built through a derived check, whose constructor runs this base
    /// constructor first.
    /// </summary>
    public abstract class BaseEngine
    {
        /// <summary>
        /// Protected because only derived classes may call it; all four texts are set here before
        /// any derived constructor body runs, so derived code can read them safely.
        /// </summary>
        protected BaseEngine()
        {
            CheckFailed = Ex.Translate("Check failed.");
            CheckSucceded = Ex.Translate("Check succeeded.");
            CouldNotResolveIpAddress = Ex.Translate("Could not resolve ip address");
            // The key ends with a space, and it is passed on exactly as written, so that trailing
            // space is part of the text handed to Ex.Translate.
            ComputerNotFound = Ex.Translate("Computer not found ");
        }

        /// <summary>
        /// The setter is private, so derived classes can read this text but never replace it; in
        /// the shown code it is only assigned in the constructor, so it stays fixed for the life of
        /// the instance.
        /// </summary>
        public string CheckFailed { get; private set; }

        /// <summary>
        /// Set once in the constructor and read-only afterward; derived checks cannot reassign it
        /// because the setter is private to this class.
        /// </summary>
        public string CheckSucceded { get; private set; }

        /// <summary>
        /// Fixed at construction like the other texts, and per instance rather than shared, since
        /// each new check repeats the Ex.Translate call.
        /// </summary>
        public string CouldNotResolveIpAddress { get; private set; }

        /// <summary>
        /// Holds the result for the space-terminated key from the constructor; read-only outside
        /// this class.
        /// </summary>
        public string ComputerNotFound { get; private set; }


        /// <summary>
        /// Returns a phrase for the given code, or string.Empty when the code has no case; for
        /// example SocketError.TimedOut yields the timeout phrase through Ex.Translate, while a
        /// cast value such as (SocketError)(-2) matches no case and comes back empty.
        /// </summary>
        public static string GetSocketError(System.Net.Sockets.SocketError socketError)
        {
            // Every case returns at once, so no case falls into the next and no break is needed;
            // there is no default branch, so unmatched values leave the switch and reach the final
            // return.
            switch (socketError)
            {
                // SocketError.SocketError is the enumeration's general, unspecified error member,
                // so it gets a general description rather than a specific cause.
                case System.Net.Sockets.SocketError.SocketError:
                    return Ex.Translate("An unspecified System.Net.Sockets.Socket error has occurred.");

                // Success is listed too, so a caller that passes a successful result still gets
                // non-empty text rather than the empty fallback.
                case System.Net.Sockets.SocketError.Success:
                    return Ex.Translate("The System.Net.Sockets.Socket operation succeeded.");

                case System.Net.Sockets.SocketError.OperationAborted:
                    return Ex.Translate("The overlapped operation was aborted due to the closure of the System.Net.Sockets.Socket.");

                case System.Net.Sockets.SocketError.IOPending:
                    return Ex.Translate("The application has initiated an overlapped operation that cannot be completed immediately.");

                case System.Net.Sockets.SocketError.Interrupted:
                    return Ex.Translate("A blocking System.Net.Sockets.Socket call was canceled.");

                case System.Net.Sockets.SocketError.AccessDenied:
                    return Ex.Translate("An attempt was made to access a System.Net.Sockets.Socket in a way that is forbidden by its access permissions.");

                case System.Net.Sockets.SocketError.Fault:
                    return Ex.Translate("An invalid pointer address was detected by the underlying socket provider.");

                case System.Net.Sockets.SocketError.InvalidArgument:
                    return Ex.Translate("An invalid argument was supplied to a System.Net.Sockets.Socket member.");

                case System.Net.Sockets.SocketError.TooManyOpenSockets:
                    return Ex.Translate("There are too many open sockets in the underlying socket provider.");

                case System.Net.Sockets.SocketError.WouldBlock:
                    return Ex.Translate("An operation on a nonblocking socket cannot be completed immediately.");

                case System.Net.Sockets.SocketError.InProgress:
                    return Ex.Translate("A blocking operation is in progress.");

                case System.Net.Sockets.SocketError.AlreadyInProgress:
                    return Ex.Translate("The nonblocking System.Net.Sockets.Socket already has an operation in progress.");

                case System.Net.Sockets.SocketError.NotSocket:
                    return Ex.Translate("A System.Net.Sockets.Socket operation was attempted on a non-socket.");

                case System.Net.Sockets.SocketError.DestinationAddressRequired:
                    return Ex.Translate("A required address was omitted from an operation on a System.Net.Sockets.Socket.");

                case System.Net.Sockets.SocketError.MessageSize:
                    return Ex.Translate("The datagram is too long.");

                case System.Net.Sockets.SocketError.ProtocolType:
                    return Ex.Translate("An protocol type is incorrect for this System.Net.Sockets.Socket.");

                case System.Net.Sockets.SocketError.ProtocolOption:
                    return Ex.Translate("An unknown, invalid, or unsupported option or level was used with a System.Net.Sockets.Socket.");

                case System.Net.Sockets.SocketError.ProtocolNotSupported:
                    return Ex.Translate("The protocol is not implemented or has not been configured.");

                case System.Net.Sockets.SocketError.SocketNotSupported:
                    return Ex.Translate("The support for the specified socket type does not exist in this address fammily");

                case System.Net.Sockets.SocketError.OperationNotSupported:
                    return Ex.Translate("The address family is not supported by the protocol family.");

                case System.Net.Sockets.SocketError.ProtocolFamilyNotSupported:
                    return Ex.Translate("The protocol family is not implemented or has not been configured.");

                // The longest text covers both the IPv6 and the IPv4 case in one phrase, because a
                // single enumeration member stands for both.
                case System.Net.Sockets.SocketError.AddressFamilyNotSupported:
                    return Ex.Translate("The address family specified is not supported. This error is returned if the IPv6 address family was specified and the IPv6 stack is not installed on the local machine. This error is returned if the IPv4 address family was specified and the IPv4 stack is not installed on the local machine.");

                case System.Net.Sockets.SocketError.AddressAlreadyInUse:
                    return Ex.Translate("Only one use of an address is normally permitted.");

                case System.Net.Sockets.SocketError.AddressNotAvailable:
                    return Ex.Translate("The selected IP address is not valid in this context.");

                case System.Net.Sockets.SocketError.NetworkDown:
                    return Ex.Translate("The network is not available.");

                case System.Net.Sockets.SocketError.NetworkUnreachable:
                    return Ex.Translate("No route to the remote host exists.");

                // NetworkReset is described in terms of the keep-alive option on a connection that
                // has already timed out, not as a general reset; ConnectionReset below covers a
                // reset by the remote peer.
                case System.Net.Sockets.SocketError.NetworkReset:
                    return Ex.Translate("The application tried to set System.Net.Sockets.SocketOptionName.KeepAlive on a connection that has already timed out.");

                case System.Net.Sockets.SocketError.ConnectionAborted:
                    return Ex.Translate("The connection was aborted by the .NET Framework or the underlying socket provider.");

                case System.Net.Sockets.SocketError.ConnectionReset:
                    return Ex.Translate("The connection was reset by the remote peer.");

                case System.Net.Sockets.SocketError.NoBufferSpaceAvailable:
                    return Ex.Translate("No free buffer space is available for a System.Net.Sockets.Socket operation.");

                case System.Net.Sockets.SocketError.IsConnected:
                    return Ex.Translate("The System.Net.Sockets.Socket is already connected.");

                case System.Net.Sockets.SocketError.NotConnected:
                    return Ex.Translate("The application tried to send or receive data, and the System.Net.Sockets.Socket is not connected.");

                case System.Net.Sockets.SocketError.Shutdown:
                    return Ex.Translate("A request to send or receive data was disallowed because the System.Net.Sockets.Socket has already been closed.");

                case System.Net.Sockets.SocketError.TimedOut:
                    return Ex.Translate("The connection attempt timed out, or the connected host has failed to respond.");

                case System.Net.Sockets.SocketError.ConnectionRefused:
                    return Ex.Translate("The remote host is actively refusing a connection.");

                case System.Net.Sockets.SocketError.HostDown:
                    return Ex.Translate("The operation failed because the remote host is down.");

                case System.Net.Sockets.SocketError.HostUnreachable:
                    return Ex.Translate("There is no network route to the specified host.");

                case System.Net.Sockets.SocketError.ProcessLimit:
                    return Ex.Translate("Too many processes are using the underlying socket provider.");

                case System.Net.Sockets.SocketError.SystemNotReady:
                    return Ex.Translate("The network subsystem is unavailable.");

                case System.Net.Sockets.SocketError.VersionNotSupported:
                    return Ex.Translate("The version of the underlying socket provider is out of range.");

                case System.Net.Sockets.SocketError.NotInitialized:
                    return Ex.Translate("The underlying socket provider has not been initialized.");

                case System.Net.Sockets.SocketError.Disconnecting:
                    return Ex.Translate("A graceful shutdown is in progress.");

                case System.Net.Sockets.SocketError.TypeNotFound:
                    return Ex.Translate("The specified class was not found.");

                // The last four cases cover host name lookup: unknown host, a temporary failure
                // worth retrying, a failure that cannot be recovered, and a name with no address
                // on the name server.
                case System.Net.Sockets.SocketError.HostNotFound:
                    return Ex.Translate("No such host is known. The name is not an official host name or alias.");

                case System.Net.Sockets.SocketError.TryAgain:
                    return Ex.Translate("The name of the host could not be resolved. Try again later.");

                case System.Net.Sockets.SocketError.NoRecovery:
                    return Ex.Translate("The error is unrecoverable or the requested database cannot be located.");

                case System.Net.Sockets.SocketError.NoData:
                    return Ex.Translate("The requested name or IP address was not found on the name server.");
            }

            // Reached only for values with no case above; callers get an empty string, never null,
            // so they can test the result for emptiness without a null check.
            return string.Empty;
        }

    }
}
