/*
 * View models for a workflow history dialog: a WorkflowHistoryModel holds Workflow entries, each
 * with TaskHistory rows that can carry a TaskDecision with fields or a ReasignDecision. Raw values
 * such as UTC dates, numeric type codes and byte-array ids are stored as received. Each class's
 * Stringify method turns them into display strings, so the string properties stay null until
 * Stringify has been called. Formatting goes through the static helpers in WorkflowHistoryModel,
 * which convert UTC to the server's local time zone first, and labels come from Resources. Numeric
 * codes are cast to the enums at the end of the file, so those enum values must match the stored
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using VelriNo.Web.Utils;
using System.Threading;

namespace VelriNo.Web.Models
{
    public class WorkflowHistoryModel
    {
        /// <summary>
        /// Standard .NET format strings: "g" is short date plus short time, "d" is short date and
        /// "t" is short time, all in the current thread culture. These are public static fields, so
        /// changing one affects every later call.
        /// </summary>
        public static string DATE_TIME_FORMATTER = "g";
        public static string DATE_FORMATTER = "d";
        public static string TIME_FORMATTER = "t";

        public IEnumerable<Workflow> Workflows { get; set; }

        public string CloseButtonText
        {
            get
            {
                return Resources.CloseButton;
            }
        }
        public string WorkflowHistoryDialogTitle
        {
            get
            {
                return Resources.WorkflowHistoryDialogTitle;
            }
        }

        /// <summary>
        /// Each formatter converts to local time before formatting; ToDateTimeString, ToDateString
        /// and ToTimeString differ only in the format string.
        /// </summary>
        public static string ToDateTimeString(DateTime date)
        {
            return UtcToLocalTime(date).ToString(DATE_TIME_FORMATTER);
        }

        public static string ToDateString(DateTime date)
        {
            return UtcToLocalTime(date).ToString(DATE_FORMATTER);
        }

        public static string ToTimeString(DateTime date)
        {
            return UtcToLocalTime(date).ToString(TIME_FORMATTER);
        }
        /// <summary>
        /// ConvertTimeFromUtc treats a Kind of Unspecified as UTC and throws ArgumentException for
        /// a Kind of Local, so dates passed in must be UTC or unspecified values.
        /// </summary>
        public static DateTime UtcToLocalTime(DateTime date)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(date, TimeZoneInfo.Local); 
        }

        /// <summary>
        /// Byte arrays go to the Guid constructor, which throws unless the array holds exactly 16
        /// bytes; any other value, including null, gives Guid.Empty.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            if (value is byte[])
            {
                return new Guid((byte[])value);
            }
            return Guid.Empty;
        }

        public static string ToGuidString(object value)
        {
            return ToGuid(value).ToString();
        }

        /// <summary>
        /// Splits a list stored with ";;;" separators, drops empty entries, and rewrites the
        /// caller's string with single semicolons through the ref parameter. Example: "a;;;b;;;"
        /// gives the list [a, b] and source becomes "a;b". A null or empty source gives an empty
        /// list and is left as it is; a non-empty source without ";;;" returns null and is not
        /// changed.
        /// </summary>
        public static List<string> ToList(ref string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return new List<string>();
            }
            if (source.Contains(";;;"))
            {
                string[] parts = source.Split(new string[]{";;;"}, StringSplitOptions.RemoveEmptyEntries);
                source = string.Join(";", parts);
                return new List<string>(parts);
            }
            return null;
        }
    }

    public class Workflow
    {
        /// <summary>
        /// Histories starts as an empty list, so callers can enumerate it without a null check
        /// until it is replaced.
        /// </summary>
        public Workflow()
        {
            Histories = new List<TaskHistory>();
        }
        public long Id { get; set; }
        public string WfName { get; set; }
        public long WfVersion { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string StartDateString
        {
            get;
            set;
        }
        public string EndDateString
        {
            get;
            set;
        }

        /// <summary>
        /// Call this after StartDate and EndDate are set, since the string properties are plain
        /// fields that do not update on their own.
        /// </summary>
        public void Stringify()
        {
            StartDateString = WorkflowHistoryModel.ToDateTimeString(StartDate);
            // A DateTime left at its default has year 1, so an unset EndDate shows the
            // not-finished text instead of a date.
            if (EndDate.Year > 1)
            {
                EndDateString = WorkflowHistoryModel.ToDateTimeString(EndDate);
            }
            else
            {
                EndDateString = Resources.WorkflowNotFinishedText;
            }
        }

        public IEnumerable<TaskHistory> Histories { get; set; }
    }

    public class TaskHistory
    {
        public long Id { get; set; }                
        public string Description { get; set; }
        public string DocUserVersion { get; set; }
        public string Operation { get; set; }
        public string StepName { get; set; }
        public DateTime Date { get; set; }
        public string User { get; set; }
        public string WfName { get; set; }

        public long TaskHistoryType { get; set; }
        public long ActivityType { get; set; }

        public string StepNumber { get ; set ; }
        public string Type { get ; set ; }
        public string DateTimeString { get; set; }

        /// <summary>
        /// index becomes the displayed step number as given, with no offset. Date and time are
        /// formatted separately and joined by a space, so they follow the "d" and "t" patterns
        /// rather than "g".
        /// </summary>
        public void Stringify(int index)
        {
            StepNumber = index.ToString();
            DateTimeString 
                = WorkflowHistoryModel.ToDateString(Date)
                    + " "
                    + WorkflowHistoryModel.ToTimeString(Date);
            // The stored long codes are cast straight to the enums; a code without a matching case
            // in the ToString switches gives an empty label.
            TaskOperationType operationType = (TaskOperationType)TaskHistoryType;
            TaskActivityType activityType = (TaskActivityType)ActivityType;
            Type = ToString(activityType);
            // Only general tasks without their own description fall back to the operation name.
            // For example, ActivityType 2 with TaskHistoryType 0 gets the Decision text. Other
            // activity types keep Description as it is, even when it is empty.
            if (activityType == TaskActivityType.GeneralTask 
                && string.IsNullOrEmpty(Description))
            {
                Description = ToString(operationType);
            }
        }

        /// <summary>
        /// None (10) has no case here and maps to an empty string.
        /// </summary>
        private string ToString(TaskActivityType type)
        {
            switch (type)
            {
                case TaskActivityType.StartNode:
                    return Resources.Tasks_Window_HistoryTypeStartNode;
                case TaskActivityType.EndNode:
                    return Resources.Tasks_Window_HistoryTypeEndNode;
                case TaskActivityType.GeneralTask:
                    return Resources.Tasks_Window_HistoryTypeGeneralTask;
                case TaskActivityType.ParallelTask:
                    return Resources.Tasks_Window_HistoryTypeParallelTask;
                case TaskActivityType.AssignTo:
                    return Resources.Tasks_Window_HistoryTypeAssignTo;
                case TaskActivityType.SendEmail:
                    return Resources.Tasks_Window_HistoryTypeSendEmail;
                case TaskActivityType.IfElse:
                    return Resources.Tasks_Window_HistoryTypeIfElse;
                case TaskActivityType.AssignData:
                    return Resources.Tasks_Window_HistoryTypeAssignData;
                case TaskActivityType.ExternalCode:
                    return Resources.Tasks_Window_HistoryTypeExternalCode;
                case TaskActivityType.UserCredentials:
                    return Resources.Tasks_Window_HistoryTypeUserCredentials;
            }
            return string.Empty;
        }

        /// <summary>
        /// Inquiry, Refresh and NotSet have no case here and map to an empty string.
        /// </summary>
        private string ToString(TaskOperationType type)
        {
            switch (type)
            {
                case TaskOperationType.Decision:
                    return Resources.Tasks_Window_HistoryOperationDecision;
                case TaskOperationType.ReAssign:
                    return Resources.Tasks_Window_HistoryOperationReAssign;
                case TaskOperationType.Timeout:
                    return Resources.Tasks_Window_HistoryOperationTimeout;
                case TaskOperationType.StopWorkflowTask:
                    return Resources.Tasks_Window_HistoryOperationStopWorkflowTask;
                case TaskOperationType.Start:
                    return Resources.Tasks_Window_HistoryOperationStart;
                case TaskOperationType.End:
                    return Resources.Tasks_Window_HistoryOperationEnd;
                case TaskOperationType.Faulted:
                    return Resources.Tasks_Window_HistoryOperationFaulted;
            }
            return string.Empty;
        }

        public TaskDecision TaskDecision { get; set; }
        public ReasignDecision ReasignDecision { get; set; }
    }

    public class TaskDecision
    {
        public TaskDecision()
        {
            Fields = new List<TaskDecisionField>();
        }

        public object DecisionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public IEnumerable<TaskDecisionField> Fields { get; set; }
    }

    public class TaskDecisionField
    {
        public string Name { get; set; }
        public long Type { get; set; }
        public string Value { get; set; }

        public DataTypeEnum DataType
        {
            get;
            private set;
        }

        public string DisplayValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Derives DataType from the numeric Type and builds DisplayValue. DisplayValue is reset to
        /// empty first, so for Integer, Decimal, Date and DateTime a null or unparseable Value
        /// leaves it empty rather than showing the raw text.
        /// </summary>
        internal void Stringify()
        {
            DataType = (DataTypeEnum)Type;
            DisplayValue = string.Empty;
            switch (DataType)
            {
                case DataTypeEnum.Integer:
                    if (Value != null)
                    {
                        int iv = 0;
                        // Parsing uses the culture held in DBSeeker.US_CULTURE with
                        // NumberStyles.Number, which allows a sign, group separators and a decimal
                        // point. The output uses the current culture, so the displayed text can
                        // differ from Value.
                        if (int.TryParse(Value, System.Globalization.NumberStyles.Number, DBSeeker.US_CULTURE, out iv))
                        {
                            DisplayValue = iv.ToString();
                            return;
                        }
                    }
                    break;
                case DataTypeEnum.Decimal:
                    if (Value != null)
                    {
                        decimal dv = new decimal();
                        if (decimal.TryParse(Value, System.Globalization.NumberStyles.Number, DBSeeker.US_CULTURE, out dv))
                        {
                            DisplayValue = dv.ToString();
                            return;
                        }
                    }
                    break;
                case DataTypeEnum.Date:
                    if (Value != null)
                    {
                        DateTime dtv = DateTime.MinValue;
                        // Dates are parsed with the current culture, unlike the numeric cases, and
                        // are shown as a short date, so any time part is dropped.
                        if (DateTime.TryParse(Value, out dtv))
                        {
                            DisplayValue = dtv.ToShortDateString();
                            return;
                        }
                    }
                    break;
                case DataTypeEnum.DateTime:
                    if (Value != null)
                    {
                        DateTime dtv = DateTime.MinValue;
                        if (DateTime.TryParse(Value, out dtv))
                        {
                            // ToString() without a format uses the current culture's "G" pattern,
                            // which is short date plus long time with seconds.
                            DisplayValue = dtv.ToString();
                            return;
                        }
                    }
                    break;
                default:
                    // Text, User, Role, Keyword and any other code show the raw Value, with null
                    // shown as empty.
                    DisplayValue = Value ?? string.Empty;
                    break;
            }
        }
    }

    public class ReasignDecision
    {
        public string Entities { get; set; }
        public string Body { get; set; }
        public string Subject { get; set; }
        public long MailSent { get; set; }
        public string MailSentString
        {
            get;
            set;
        }

        public void Stringify()
        {
            // Any positive count shows Yes; zero or a negative value shows No.
            MailSentString = (MailSent > 0) ? Resources.YesText : Resources.NoText;
        }
    }

    public class Document
    {
        public Document()
        {
        }

        public long Id
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor does not create Fields, so it is null until it is assigned.
        /// </summary>
        public IDictionary<string, object> Fields
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The values are fixed because TaskDecisionField casts its stored Type code straight to this
    /// enum.
    /// </summary>
    public enum DataTypeEnum
    {
        Text = 0,
        Integer = 1,
        Decimal = 2,
        Date = 3,
        DateTime = 4,
        User = 5,
        Role = 6,
        SubstitutionRule = 7,
        Password = 8,
        Keyword = 9,
    }

    /// <summary>
    /// TaskHistory.ActivityType is cast to this enum, so the numbers must match the stored codes.
    /// </summary>
    public enum TaskActivityType
    {
        StartNode = 0,
        EndNode = 1,
        GeneralTask = 2,
        ParallelTask = 3,
        AssignTo = 4,
        SendEmail = 5,
        IfElse = 6,
        AssignData = 7,
        ExternalCode = 8,
        UserCredentials = 9,
        None = 10,
    }

    /// <summary>
    /// Byte-backed; TaskHistory casts its long TaskHistoryType code to it.
    /// </summary>
    public enum TaskOperationType : byte
    {
        Decision = 0,
        Inquiry = 1,
        ReAssign = 2,
        Refresh = 3,
        Timeout = 4,
        StopWorkflowTask = 5,
        Start = 6,
        End = 7,
        NotSet = 8,
        Faulted = 9,
    }
}
