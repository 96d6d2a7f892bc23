using System;
using System.Collections.Generic;
using System.Linq;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 机器人应答对象参数
    /// </summary>
    [Serializable]
    public class RobotRetParam
    {
        /// <summary>
        /// 描述提交的面向搭配友好搜索的问题文本
        /// </summary>
        public string question { get; set; }
        /// <summary>
        /// 描述搜索引擎反馈该问题的“最佳答案”
        /// </summary>
        public List<Answer> answers { get; set; }
        /// <summary>
        /// 描述与当前调用对应的唯一编码，将作为引擎API服务对后台的检索日志的主键，通过日志可回溯整个调用过程的信息
        /// </summary>
        public string request_id { get; set; }
        /// <summary>
        /// 描述用户与服务端协商可选的检索策略或结果返回的附加参数
        /// </summary>
        public Extend extends { get; set; }

        /// <summary>
        /// 应答文本
        /// </summary>
        public string AnswerString
        {
            // With a score-1 hit, only the exact hits are given, numbered when there are several.
            // Otherwise standard questions are offered, e.g. three answers give "1、q1", "2、q2",
            // "3、q3".
            get
            {
                int idx = 0;
                if (answers == null || answers.Count < 1)
                    return "未查询到相关答案，请联系在线客服。";
                else
                {
                    // Only an exact score of 1 counts as a direct hit; 0.99 falls into the
                    // suggestion branch.
                    var items = answers.Where(p => p.score == 1);
                    if (items != null && items.Count() > 0)
                    {
                        int cnt = items.Count();
                        // A single exact hit prints its answer unnumbered; with two or more, each
                        // hit is numbered through the shared idx counter.
                        return string.Join("\r\n", items.Select(p => cnt <= 1 ? (p.answer ?? "") : $"{++idx}、{p.answer}").ToList());
                    }
                    else
                    {
                        int cnt = answers.Count;
                        // With a single answer this branch still shows its answer text, not its
                        // st_question, after the prompt line.
                        return "您是否需要查找下面问题：\r\n" + string.Join("\r\n", answers.Select(p => cnt <= 1 ? (p.answer ?? "") : $"{++idx}、{p.st_question}").ToList());
                    }
                }
            }
        }

        /// <summary>
        /// 参数内容
        /// </summary>
        public class Extend
        {
            /// <summary>
            /// 当触发模糊召回等非强相关的情况下，返回检索得分最高的top条答案，默认为3条，这个配额将有表情意图的情况中有效补充
            /// </summary>
            public int top { get; set; }
            /// <summary>
            /// 描述在回答中返回的领域信息
            /// </summary>
            public string[] domains { get; set; }
        }

        /// <summary>
        /// 答案描述
        /// </summary>
        public class Answer
        {
            /// <summary>
            /// 系统标签
            /// </summary>
            public string doamin { get; set; }
            /// <summary>
            /// 代标识检索引擎对返回结果与请求问题的文本相关性的打分，取值为0-1，分数值越高则互相关性越高。
            /// </summary>
            public double score { get; set; }
            /// <summary>
            /// 答案句柄
            /// </summary>
            public string qa_pair_id { get; set; }
            /// <summary>
            /// 标准问题
            /// </summary>
            public string st_question { get; set; }
            /// <summary>
            /// 答案
            /// </summary>
            public string answer { get; set; }
            /// <summary>
            /// 文件链接
            /// </summary>
            public string link { get; set; }
            /// <summary>
            /// 相关问题
            /// </summary>
            public Similarities_detail relevance_details { get; set; }
        }

        /// <summary>
        /// 相关问题详细
        /// </summary>
        public class Similarities_detail
        {
            /// <summary>
            /// 相关问题
            /// </summary>
            public string st_question { get; set; }
            /// <summary>
            /// 文件链接
            /// </summary>
            public string link { get; set; }
        }
    }
}
