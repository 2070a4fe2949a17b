/*
 * Checks the workflow history models without the site. Each Stringify call fills display strings
 * from raw values, and the static helpers of WorkflowHistoryModel convert separator lists, GUID
 * bytes and UTC times. Expected texts are taken from Resources rather than written out, so the
 * checks follow the resource strings.
 */
using System;
using System.Collections.Generic;
using VelriNo.Web;
using VelriNo.Web.Models;
using Xunit;

namespace VelriNo.Tests
{
    public class WorkflowModelTests
    {
        [Fact]
        public void WorkflowStringifyShowsARunningWorkflowAsNotFinished()
        {
            // A workflow with no EndDate counts as running. The finished one shares its start, so
            // only the end differs.
            var running = new Workflow { StartDate = new DateTime(2024, 1, 16, 10, 0, 0) };
            var finished = new Workflow { StartDate = running.StartDate, EndDate = new DateTime(2024, 1, 18, 15, 30, 0) };
            running.Stringify();
            finished.Stringify();

            Assert.Equal(Resources.WorkflowNotFinishedText, running.EndDateString);
            // The finished end date must come out in the same form as the model's own date helper
            // gives, not as the not-finished text.
            Assert.Equal(WorkflowHistoryModel.ToDateTimeString(finished.EndDate), finished.EndDateString);
            Assert.NotEqual(Resources.WorkflowNotFinishedText, finished.EndDateString);
        }

        [Fact]
        public void TaskHistoryStringifyNamesTypeAndFillsOnlyAnEmptyGeneralTaskDescription()
        {
            var decision = new TaskHistory { TaskHistoryType = (long)TaskOperationType.Decision, ActivityType = (long)TaskActivityType.GeneralTask };
            var described = new TaskHistory { TaskHistoryType = (long)TaskOperationType.Decision, ActivityType = (long)TaskActivityType.GeneralTask, Description = "kept" };
            var inquiry = new TaskHistory { TaskHistoryType = (long)TaskOperationType.Inquiry, ActivityType = (long)TaskActivityType.GeneralTask };
            var start = new TaskHistory { TaskHistoryType = (long)TaskOperationType.Start, ActivityType = (long)TaskActivityType.StartNode };
            // The test expects Stringify to give an empty Type for these raw values rather than
            // fail.
            var unknown = new TaskHistory { TaskHistoryType = 0x106, ActivityType = 42 };
            decision.Stringify(3);
            described.Stringify(1);
            inquiry.Stringify(1);
            start.Stringify(1);
            unknown.Stringify(1);

            // StepNumber is the number passed to Stringify, as text.
            Assert.Equal("3", decision.StepNumber);
            Assert.Equal(Resources.Tasks_Window_HistoryTypeGeneralTask, decision.Type);
            // An empty description of a general-task decision is filled with the operation's name.
            // The next lines expect a given description to be kept, an inquiry to get empty text
            // and a start node to keep null.
            Assert.Equal(Resources.Tasks_Window_HistoryOperationDecision, decision.Description);
            Assert.Equal("kept", described.Description);
            Assert.Equal(string.Empty, inquiry.Description);
            Assert.Equal(Resources.Tasks_Window_HistoryTypeStartNode, start.Type);
            Assert.Null(start.Description);
            Assert.Equal(string.Empty, unknown.Type);
        }

        [Fact]
        public void DecisionFieldStringifyParsesNumbersInUsFormatAndBlanksWhatDoesNotParse()
        {
            // "1,234" parses with the US thousands separator to 1234. The expected text is built
            // with 1234.ToString(), so it matches whatever culture formats the display.
            var integer = new TaskDecisionField { Type = (long)DataTypeEnum.Integer, Value = "1,234" };
            var badDecimal = new TaskDecisionField { Type = (long)DataTypeEnum.Decimal, Value = "n/a" };
            var nullText = new TaskDecisionField { Type = (long)DataTypeEnum.Text, Value = null };
            var role = new TaskDecisionField { Type = (long)DataTypeEnum.Role, Value = "Accounting" };
            foreach (var field in new[] { integer, badDecimal, nullText, role })
            {
                field.Stringify();
            }

            Assert.Equal(1234.ToString(), integer.DisplayValue);
            Assert.Equal(DataTypeEnum.Integer, integer.DataType);
            // An unparsable decimal and a null text both come out as empty strings; a role value
            // is shown unchanged.
            Assert.Equal(string.Empty, badDecimal.DisplayValue);
            Assert.Equal(string.Empty, nullText.DisplayValue);
            Assert.Equal("Accounting", role.DisplayValue);
        }

        [Fact]
        public void ReasignDecisionStringifyReadsAnyPositiveCountAsMailSent()
        {
            // A count of 2 reads as Yes and 0 as No.
            var sent = new ReasignDecision { MailSent = 2 };
            var notSent = new ReasignDecision { MailSent = 0 };
            sent.Stringify();
            notSent.Stringify();

            Assert.Equal(Resources.YesText, sent.MailSentString);
            Assert.Equal(Resources.NoText, notSent.MailSentString);
        }

        [Fact]
        public void ToListSplitsOnTripleSemicolonsAndRewritesTheSource()
        {
            // "a;;;b;;;" yields [a, b], with the trailing separator adding no empty item, and the
            // ref string is rewritten with single semicolons as "a;b". A string with no separator
            // gives null and stays as it was; null gives an empty list.
            string parts = "a;;;b;;;";
            string plain = "single";
            string empty = null;

            Assert.Equal(new List<string> { "a", "b" }, WorkflowHistoryModel.ToList(ref parts));
            Assert.Equal("a;b", parts);
            Assert.Null(WorkflowHistoryModel.ToList(ref plain));
            Assert.Equal("single", plain);
            Assert.Empty(WorkflowHistoryModel.ToList(ref empty));
        }

        [Fact]
        public void ToGuidReadsSixteenBytesAndGivesEmptyForAnythingElse()
        {
            var guid = Guid.NewGuid();

            // Sixteen bytes from ToByteArray round-trip to the same Guid. A value that is not a
            // byte array gives Guid.Empty, and null through ToGuidString gives Guid.Empty's text.
            // Three bytes throw, because the Guid byte constructor requires exactly sixteen.
            Assert.Equal(guid, WorkflowHistoryModel.ToGuid(guid.ToByteArray()));
            Assert.Equal(Guid.Empty, WorkflowHistoryModel.ToGuid("not bytes"));
            Assert.Equal(Guid.Empty.ToString(), WorkflowHistoryModel.ToGuidString(null));
            Assert.Throws<ArgumentException>(() => WorkflowHistoryModel.ToGuid(new byte[3]));
        }

        [Fact]
        public void UtcToLocalTimeRefusesLocalDates()
        {
            var utc = new DateTime(2024, 1, 16, 10, 0, 0, DateTimeKind.Utc);

            // A UTC input converts to the machine's local zone. DateTime.Now has Kind Local, which
            // ConvertTimeFromUtc rejects with ArgumentException.
            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.Local), WorkflowHistoryModel.UtcToLocalTime(utc));
            Assert.Throws<ArgumentException>(() => WorkflowHistoryModel.UtcToLocalTime(DateTime.Now));
        }
    }
}
