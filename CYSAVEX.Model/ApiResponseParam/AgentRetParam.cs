/*
 * Serializable response shape holding an agent id, a name, the SpName and SpCode pair, and a
 * hotline.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class AgentRetParam
    {
        public string AgentId { get; set; }

        public string Name { get; set; }

        public string SpName { get; set; }

        public string SpCode { get; set; }

        public string Hotline { get; set; }

    }
}
