/*
 * Request payload whose snake_case property names become the exact keys under a serializer that
 * keeps names as written.
 */
using CYSAVEX.Common.Api;


namespace CYSAVEX.Model.ApiRequestParam
{
    public class RobotRequestParam : SignParam
    {
        public string user_id { get; set; }

        public string session_id { get; set; }

        public int operate_type { get; set; }

        public string question { get; set; }

        public string source_qa_pair_id { get; set; }
    }
}
