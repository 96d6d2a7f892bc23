/*
 * Tests MainBiz's service-record queries against seeded records. GetRecords pages a user's records
 * for a date range, optionally filtered by agent name, with pages numbered from 1.
 * GetRecordDetails pages one record's messages in time order, and AlterScore saves a score that a
 * later query reads back.
 */
using System;
using System.Linq;
using CYSAVEX.BLL;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class RecordTests
    {
        /// <summary>
        /// A new MainBiz for each test, since xUnit builds a new instance per test.
        /// </summary>
        private readonly MainBiz biz = new MainBiz();

        public RecordTests(ServerFixture server)
        {
            ServerFixture.SignIn("wx-zhang");
        }

        /// <summary>
        /// The query of the record page: this user, the seven days before today (the services of
        /// other tests add today's records), newest first.
        /// </summary>
        private RecordQueryParam LastWeek(string seat = null)
        {
            // For example, if now is the 10th at 15:00, BeginTime is the 3rd at 00:00:00 and
            // EndTime is the 9th at 23:59:59, so the window is seven whole days.
            return new RecordQueryParam { UserId = "u-zhang", SeatNickName = seat, BeginTime = DateTime.Now.AddDays(-7).Date, EndTime = DateTime.Now.Date.AddSeconds(-1) };
        }

        [Fact]
        public void RecordsAreFilteredByUserAndDatesAndPaged()
        {
            // Three records match. With page size 2, page 1 holds two and page 2 holds one;
            // DataSize is the total, not the page's count.
            var first = biz.GetRecords(1, 2, LastWeek()).Result;
            var second = biz.GetRecords(2, 2, LastWeek()).Result;

            Assert.Equal(3, first.DataSize);
            Assert.Equal(new[] { "S0001", "S0002" }, first.PageData.Select(r => r.ServiceCode));
            Assert.Equal("S0003", second.PageData.Single().ServiceCode);
            Assert.Equal("(远程协助)", second.PageData.Single().ServerTypeName);
        }

        [Fact]
        public void RecordsAreFilteredByAgentName()
        {
            // The filter is only part of the SeatName asserted below, yet it still finds the
            // record, and just one matches.
            var ret = biz.GetRecords(1, 10, LastWeek("小强")).Result;

            Assert.Equal("客服小强", ret.PageData.Single().SeatName);
            Assert.Equal(1, ret.DataSize);
        }

        [Fact]
        public void DetailsArePagedInTimeOrderWithTheirFiles()
        {
            // Four details with page size 3 give three on page 1 and the fourth alone on page 2.
            var page = biz.GetRecordDetails(1, 3, "r-1").Result;
            var rest = biz.GetRecordDetails(2, 3, "r-1").Result;

            Assert.Equal(4, page.DataSize);
            Assert.Equal(new[] { "d-1", "d-2", "d-3" }, page.PageData.Select(d => d.ServiceRecordDetailId));
            // The first detail was sent and the second received, and the third carries a file
            // whose name is read through FileContent.
            Assert.Equal(MsgType.Send, page.PageData[0].Redirection);
            Assert.Equal(MsgType.Receive, page.PageData[1].Redirection);
            Assert.Equal("报错日志.txt", page.PageData[2].FileContent.FileNmme);
            Assert.Equal("d-4", rest.PageData.Single().ServiceRecordDetailId);
        }

        [Fact]
        public void ScoreIsSavedOnTheRecord()
        {
            // r-3 is the record that sits alone on page 2, so the new score is read back through
            // that page.
            var ret = biz.AlterScore(new AlterScoreParam { ServeRecordId = "r-3", Score = 2 });
            var missing = biz.AlterScore(new AlterScoreParam { ServeRecordId = "no-such-record", Score = 2 });

            Assert.True(ret.Result);
            Assert.Equal(2, biz.GetRecords(2, 2, LastWeek()).Result.PageData.Single().Score);
            // Scoring a record id that does not exist must fail.
            Assert.False(missing.Success);
        }
    }
}
