// Stand-in for NitoriNetwork's NetClientException: a request the game server refused, with the server's message.
using System;

namespace NitoriNetwork.Common
{
    public class NetClientException : Exception
    {
        public NetClientException(string message) : base(message) { }
    }
}
