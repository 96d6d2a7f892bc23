/*
 * Serializable response shape of host and port pairs for WebSocket, Redis and SDK endpoints; the
 * ports arrive as strings, not numbers.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class AppConfigParam
    {
        public string WebSocketIp { get; set; }

        public string WebSocketPort { get; set; }

        public string RedisIp { get; set; }

        public string RedisPort { get; set; }

        public string SdkIp { get; set; }

        public string SdkPort { get; set; }

    }
}
