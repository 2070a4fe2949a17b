namespace VelriNo.Web.Models
{
    using Dapper;
    using VelriNo.Web.Utils;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Represent a port of data from RalviVik Web Server to Lite version
    /// </summary>
    public sealed class DataContext
    {
        internal const string HTTP_CONTEXT_DATACONTEXT_KEY = "DataContext";
        private const string DATA_PATH = @"..\Data\";
        private const string DB_FILE = "data.sqlite";
        private const string DLG_FILE = "dialogsdata.xml";
        public const string TBLNAME_DOCUMENTS = "Documents";
        public const string TBLNAME_SECTIONS = "Sections";
        public const string TBLNAME_HISTORY = "History";
        public const string TBLNAME_FULLTEXT = "Fulltext";
        public const string TBLNAME_KEYWORDS = "Keywords";
        public const string WORKFLOW_TABLE_NAME = "Workflows";
        public const string WORKFLOW_HISTORY_TABLE_NAME = "TaskHistories";
        public const string WORKFLOW_DECISIONS_TABLE_NAME = "WorkflowDecisions";
        public const string WORKFLOW_REASIGN_TABLE_NAME = "WorkflowReasign";
        public const string WORKFLOW_DECISION_FIELDS_TABLE_NAME = "DecisionFields";
        public const string WF_NAME_COLUMN_NAME = "WfName";
        public static string FULL_TEXT_URL_PARAM_NAME = "fulltext_search";

        public static string ID_COLUMN_NAME = "Id";
        public static string VERSION_ID_COLUMN_NAME = "DWVERID";
        public static string ID_JS_COLUMN_NAME = "id";
        public static string HAS_WORKFLOW_HISTORY_COLUMN_NAME = "HasWorkflowHistory";
        public static string IS_LATEST_VERSION_COLUMN_NAME = "IsLatestVersion";
        public static string DOCID_COLUMN_NAME = "DocumentId";
        public static string ACTION_ID_COLUMN_NAME = "ActionId";

        public static string WORKFLOW_ID_COLUMN_NAME = "WorkflowId";
        public static string DECISION_ID_COLUMN_NAME = "DecisionId";
        public static string TRANSACTION_DATE_COLUMN_NAME = "Date";
        public static string TASK_ID_COLUMN_NAME = "TaskId";

        public static string SECTION_TABLE_NAME = "Sections";
        public static string SECTION_DOCID_COLUMN = "DocumentId";
        public static string SECTION_NUMBER_COLUMN = "Number";
        public static string SECTION_DW_FILENAME_COLUMN = "DWFilename";
        public static string SECTION_ORIGINAL_FILENAME_COLUMN = "OriginalFilename";
        public static string SECTION_FILESIZE_COLUMN = "Filesize";

        public static string USER_COLUMN_NAME = "User";
        public static string USER_ID_COLUMN_NAME = "UserId";

        public HashSet<string> SearchListFields { get; private set; }

        public IFormatProvider DateFormatProvider {get; private set; }

        public static DataContext Current
        {
            get
            {
                var httpContextBase = new HttpContextWrapper(System.Web.HttpContext.Current);

                return httpContextBase.Items[HTTP_CONTEXT_DATACONTEXT_KEY] as DataContext
                    ?? (DataContext)(httpContextBase.Items[HTTP_CONTEXT_DATACONTEXT_KEY] = new DataContext(httpContextBase));
            }
        }
        
        public DataContext(HttpContextBase httpContext)
        {
            HttpContext = httpContext;

            DataPath = Path.GetFullPath(httpContext.Server.MapPath("~") + DATA_PATH);

            string dbFilePath = Path.GetFullPath(httpContext.Server.MapPath("~") + DATA_PATH + DB_FILE);
            string connectionString = string.Format("Data Source={0}", dbFilePath);
            Connection = new SQLiteConnection(connectionString).OpenAndReturn();

            string dialogsFilePath = Path.GetFullPath(httpContext.Server.MapPath("~") + DATA_PATH + DLG_FILE);
            Dialogs = CreateDialogsData(dialogsFilePath);
            DataConverters = CreateDataConverters(Dialogs.ResultList.Fields);

            if (Dialogs.HasVersioning)
            {
                string strVersionHistoryQuery = 
                    $"SELECT COUNT(distinct d.{ID_COLUMN_NAME}) FROM {DataContext.TBLNAME_DOCUMENTS} AS d " 
                    + $"WHERE {IS_LATEST_VERSION_COLUMN_NAME} IS NULL";

                HasDocumentsWithVersionHistory = Connection.Query<long>(strVersionHistoryQuery).First() > 0;
            }

            string strWorkflowHistoryQuery = string.Format ("SELECT COUNT(*) FROM {0}", WORKFLOW_TABLE_NAME);
            HasDocumentsWithWorkflowHistory = Connection.Query<long>(strWorkflowHistoryQuery).First() > 0;

            SearchListFields = new HashSet<string>(Dialogs.SearchList.Fields.Select(f => f.Name));
            SearchListFields.Add(VERSION_ID_COLUMN_NAME);

            DateFormatProvider = new CultureInfo("en-us").DateTimeFormat;

        }

        public bool HasDocumentsWithVersionHistory { get; set; }

        public bool HasDocumentsWithWorkflowHistory { get; set; }

        private static DialogsData CreateDialogsData(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DialogsData));
            StreamReader reader = new StreamReader(path);
            DialogsData dlgData = (DialogsData)serializer.Deserialize(reader);
            reader.Close();

            FieldData idColumn = dlgData.ResultList.Fields.FirstOrDefault(f => f.Name == ID_JS_COLUMN_NAME);
            if (idColumn == null)
            {
                dlgData.ResultList.Fields.Add(new FieldData() { Name = ID_JS_COLUMN_NAME, Type = "Text", Visible = false });
            }

            FieldData idCol = dlgData.ResultList.Fields.FirstOrDefault(f => f.Name == ID_COLUMN_NAME);
            if (idCol == null)
            {
                dlgData.ResultList.Fields.Add(new FieldData() { Name = ID_COLUMN_NAME, Type = "Text", Visible = false });
            }

            FieldData hasWorkflowHistoryColumn = dlgData.ResultList.Fields.FirstOrDefault(f => f.Name == HAS_WORKFLOW_HISTORY_COLUMN_NAME);
            if (hasWorkflowHistoryColumn == null)
            {
                dlgData.ResultList.Fields.Insert(0, new FieldData() { Name = HAS_WORKFLOW_HISTORY_COLUMN_NAME, Type = FieldData.HAS_WF_COLUMN_TYPE, Visible = true });
            }

            if (dlgData.HasVersioning)
            {
                FieldData versionId = dlgData.ResultList.Fields.FirstOrDefault(f => f.Name == VERSION_ID_COLUMN_NAME);
                if (versionId == null)
                {
                    dlgData.ResultList.Fields.Add(new FieldData() { Name = VERSION_ID_COLUMN_NAME, Type = "Text", Visible = false });
                }
            }

            return dlgData;
        }

        private static List<NumericTextConverter> CreateDataConverters(List<FieldData> fields)
        {
            var converters = new List<NumericTextConverter>();

            foreach (FieldData fld in fields)
            {
                if (fld.Type == "Numeric")
                {
                    converters.Add(new NumericTextConverter(fld));
                }
            }
            return converters;
        }

        public string DataPath { get; private set; }
        public HttpContextBase HttpContext { get; private set; }
        public SQLiteConnection Connection { get; private set; }
        public DialogsData Dialogs { get; private set; }

        public List<NumericTextConverter> DataConverters { get; set; }

        public bool HasTable(string tableName)
        {
            string sql = "SELECT name FROM sqlite_master WHERE type='table' AND name=@tableName";
            return Connection.Query<string>(sql, new { tableName }).Count() > 0;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://dev.ralvivik.com/settings/workflows/dwrequestlite")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://dev.ralvivik.com/settings/workflows/dwrequestlite", IsNullable=true)]
    public class FieldData : System.ComponentModel.INotifyPropertyChanged
    {
        private System.Guid guidField;
        
        private string labelField;
        
        private string nameField;
        
        private string typeField;
        
        private int orderNumberField;
        
        private bool visibleField;
        
        private int decimalPlacesField;

        public static string HAS_WF_COLUMN_TYPE = "wfImage";
        public static string CUSTOM_DATE_FORMAT = "customDate";
        public static string CUSTOM_DATE_TIME_FORMAT = "customDateTime";
        public static string CUSTOM_DECIMAL_FORMAT = "customDecimal";

        public string GetJQGridLabel()
        {
            if (Type == HAS_WF_COLUMN_TYPE)
            {
                return " ";
            }
            return Label;
        }

        public string GetDBName()
        {
            if (DataContext.Current.SearchListFields.Contains(Name))
            {
                return "F_" + Name;
            }
            return Name;
        }

        public string GetJQGridWidth()
        {
            if (Type == HAS_WF_COLUMN_TYPE)
            {
                int width = 0;

                if (DataContext.Current.HasDocumentsWithVersionHistory)
                {
                    width += 20;
                }
                if (DataContext.Current.HasDocumentsWithWorkflowHistory)
                {
                    width += 20;
                }
                if (DataContext.Current.HasDocumentsWithVersionHistory && DataContext.Current.HasDocumentsWithWorkflowHistory)
                {
                    width += 20;
                }

                return width.ToString();
            }
            return string.Empty;
        }

        public string GetJQGridColumnFormatter()
        {
            switch (Type)
            {
                case "Date":
                    return CUSTOM_DATE_FORMAT;
                case "DateTime":
                    return CUSTOM_DATE_TIME_FORMAT;
                case "Numeric":
                case "Decimal":
                    return CUSTOM_DECIMAL_FORMAT;
                case "wfImage":
                    return HAS_WF_COLUMN_TYPE;
            }
            return "nulltext";
        }

        public object GetJQGridColumnFormatOptions()
        {
            return new { format = "" };
        }

        public string GetGridAlign()
        {
            switch (Type)
            {
                case "Numeric":
                case "Decimal":
                    return "right";
            }
            return "left";
        }

        public System.Guid Guid
        {
            get
            {
                return this.guidField;
            }
            set
            {
                this.guidField = value;
                this.RaisePropertyChanged("Guid");
            }
        }
        
        public string Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
                this.RaisePropertyChanged("Label");
            }
        }
        
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        public int OrderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
                this.RaisePropertyChanged("OrderNumber");
            }
        }
        
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
                this.RaisePropertyChanged("Visible");
            }
        }
        
        public int DecimalPlaces
        {
            get
            {
                return this.decimalPlacesField;
            }
            set
            {
                this.decimalPlacesField = value;
                this.RaisePropertyChanged("DecimalPlaces");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
