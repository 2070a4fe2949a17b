/*
 * Turns search-form request parameters into SQL queries over the Documents table and returns one
 * page of grid rows; it also looks up document sections and workflow histories. BuildSearchResult
 * walks the result-list fields to choose columns, then walks the search-list fields to add
 * conditions. Plain and range fields go through AddSearchValue and keyword fields through
 * AddFulltextValue. Every condition is appended to one shared whereClause string through
 * CreateWhereClauseIfNull, and its values go into one DynamicParameters set. The page query and
 * the count query both use that clause and parameter set. With versioning on, IncludeOlderVersions
 * and GetOlderVersions add each listed document's earlier versions as child rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Collections.Specialized;
using Dapper;
using VelriNo.Web.Models;

namespace VelriNo.Web.Utils
{
    /// <summary>
    /// Each instance serves one search and reads only the parameter collection passed to its
    /// constructor.
    /// </summary>
    public class DBSeeker
    {
      /// <summary>
      /// Form or query values keyed by parameter name; GetValues returns null for a missing key, so
      /// every reader checks for null before use.
      /// </summary>
      private NameValueCollection requestParams;
      /// <summary>
      /// Turns a field name into its column name, e.g. Title becomes F_Title; request parameter
      /// names for equality and range fields also carry it.
      /// </summary>
      public const string FIELD_COLUMN_PREFIX = "F_";
      public const string KEYWORDS_TABLE_PREFIX = "Keywords_";
      public static string DATE_FIELD_TYPE = "Date";
      public static string DATE_TIME_FIELD_TYPE = "DateTime";
      public static string NUMERIC_FIELD_TYPE = "Numeric";
      public static string DECIMAL_FIELD_TYPE = "Decimal";
      public static string KEYWORD_FIELD_TYPE = "Keyword";
      /// <summary>
      /// Put in front of the F_ column name to form the two range parameter names, e.g.
      /// from_F_Amount and to_F_Amount.
      /// </summary>
      public static string RANGE_FIELD_FROM = "from_";
      public static string RANGE_FIELD_TO = "to_";
      /// <summary>
      /// A '*' in user input is rewritten to '%' and switches the comparison from '=' to LIKE.
      /// </summary>
      public static char WILD_CARD_CHAR = '*';
      public static char LIKE_SEARCH_CHAR = '%';
      public static CultureInfo US_CULTURE = new CultureInfo("en-us");
      /// <summary>
      /// Names of the shared full-text parameters; the numeric one is suffixed with the field's
      /// DecimalPlaces.
      /// </summary>
      public const string FULL_TEXT_PARAM_NAME = "FullTextAsText";
      public const string FULL_NUM_PARAM_NAME = "FullTextAsNum";
      public const string FULL_DEC_PARAM_NAME = "FullTextAsDec";
      public const string FULL_DATE_PARAM_NAME = "FullTextAsDate";
      public const string FULL_DATE_TIME_PARAM_NAME = "FullTextAsDateTime";

      public DBSeeker(NameValueCollection requestParams) {
        this.requestParams = requestParams;
      }

      /// <summary>
      /// Returns an anonymous object with page, records (number of matching documents), rows (one
      /// dictionary per row) and total (page count); sidx names the sort column and sord the
      /// direction.
      /// </summary>
      public object BuildSearchResult(uint page = 1, uint rows = 20, string sidx = "Id", string sord = "ASC")
      {
          HashSet<string> searchListFields = DataContext.Current.SearchListFields;

          DynamicParameters dbArgs = new DynamicParameters();
          dbArgs.Add("Limit", rows);
          // Skips the earlier pages, e.g. page 3 with 20 rows gives Offset 40.
          dbArgs.Add("Offset", (page - 1) * rows);
          string whereClause = string.Empty;
          // distinct keeps a document once even when a join matches it several times.
          string columns = "distinct d.Id, d.HasWorkflowHistory";
          string joinFulltextPart = string.Empty;
          // Holds one join string per keyword field name, so each field's keyword table is joined
          // at most once.
          Dictionary<string, string> keywordsJoins = new Dictionary<string, string>();

          foreach (FieldData fd in DataContext.Current.Dialogs.ResultList.Fields)
          {
            // Only fields that are also search-list fields get the F_ prefix; other result columns
            // are selected by their bare name.
            string prefix = searchListFields.Contains(fd.Name) ? FIELD_COLUMN_PREFIX : string.Empty;
            columns += ",d.'" + prefix + fd.Name + "'";
          }
          foreach (FieldData fd in DataContext.Current.Dialogs.SearchList.Fields)
          {
            string dbName = fd.Name;
            // Range types read two parameters, and either one may be missing, which leaves that
            // end of the range open.
            if (fd.Type == DATE_FIELD_TYPE || fd.Type == NUMERIC_FIELD_TYPE || fd.Type == DECIMAL_FIELD_TYPE || fd.Type == DATE_TIME_FIELD_TYPE)
            {
              // AND [F_FieldName] >= @from_[F_FieldName] AND [F_FieldName] <= @to_[F_FieldName] AND
              AddSearchValue(dbArgs, ref whereClause, SelectComparisonType.GreaterOrEqual, RANGE_FIELD_FROM + FIELD_COLUMN_PREFIX + dbName, fd);
              AddSearchValue(dbArgs, ref whereClause, SelectComparisonType.LessOrEqual, RANGE_FIELD_TO + FIELD_COLUMN_PREFIX + dbName, fd);
            }
            else if (fd.Type == KEYWORD_FIELD_TYPE)
            {
              string joinStr = string.Empty;
              // For a field not seen yet, TryGetValue leaves joinStr null, so AddFulltextValue
              // creates the join; the result is stored back.
              keywordsJoins.TryGetValue(dbName, out joinStr);
              AddFulltextValue(dbArgs, ref whereClause, ref joinStr, dbName, KEYWORDS_TABLE_PREFIX + dbName, true);
              keywordsJoins[dbName] = joinStr;
            }
            else
            {
              // Every other type is an equality test, or LIKE when the value contains '*', on
              // parameter F_Name.
              AddSearchValue(dbArgs, ref whereClause, SelectComparisonType.Equal, FIELD_COLUMN_PREFIX + dbName, fd);
            }
          }

          if (DataContext.Current.Dialogs.HasVersioning)
          {
            // Only latest versions are listed at the top level; older ones are added later as
            // children.
            CreateWhereClauseIfNull(ref whereClause);
            whereClause += "d.IsLatestVersion > 0";
          }
          var fullText = requestParams.GetValues(DataContext.FULL_TEXT_URL_PARAM_NAME);
          // Only the first value of the full-text parameter is used; an empty first value turns
          // full-text search off.
          if (fullText != null && fullText.Length > 0 && !String.IsNullOrEmpty(fullText[0]))
          {
            var value = fullText[0];
            // This join brings the Fulltext table into the FROM part, while the match itself runs
            // in the subquery below.
            joinFulltextPart = "left join Fulltext as f on d.Id = f.DocumentId";
            CreateWhereClauseIfNull(ref whereClause);
            // The opening parenthesis groups the Fulltext match with every per-field OR that
            // follows; the closing one is appended after the field loop.
            whereClause += "( d.Id in (select DocumentId from Fulltext as ft where ft.Content Match @FullTextMatch)";
            dbArgs.Add("FullTextMatch", value);
            
            // Several fields can share one parameter name, so each name is added to dbArgs only
            // once.
            var parameterNames = new HashSet<string>();
            foreach (FieldData fd in DataContext.Current.Dialogs.SearchList.Fields)
            {
              string parameterName = String.Empty;
              if (fd.Type == DATE_FIELD_TYPE || fd.Type == DATE_TIME_FIELD_TYPE) 
              {
                DateTime dateValue = DateTime.MinValue;
                // If the text doesn't parse as a date, no OR condition is added for this field.
                if (!DateTime.TryParse(value, DataContext.Current.DateFormatProvider, DateTimeStyles.None, out dateValue))
                  continue;
                if (fd.Type == DATE_TIME_FIELD_TYPE) {
                  // Date-time values are stored in UTC, so the server's local offset at that date
                  // is subtracted.
                  dateValue=dateValue.Subtract(TimeZoneInfo.Local.GetUtcOffset(dateValue));
                  parameterName = FULL_DATE_TIME_PARAM_NAME;
                } else
                  parameterName = FULL_DATE_PARAM_NAME;
                if (!parameterNames.Contains(parameterName))
                {
                  dbArgs.Add(parameterName, dateValue);
                  parameterNames.Add(parameterName);
                }
              } 
              else if (fd.Type == NUMERIC_FIELD_TYPE)
              {
                double numberValue = 0.0;
                if (!Double.TryParse(value, out numberValue))
                  continue;
                else
                {
                  // The name carries the field's decimal places, e.g. FullTextAsNum2, so fields
                  // with the same DecimalPlaces share one parameter.
                  parameterName = FULL_NUM_PARAM_NAME + fd.DecimalPlaces;
                  if (!parameterNames.Contains(parameterName))
                  {
                    dbArgs.Add(parameterName, numberValue);
                    parameterNames.Add(parameterName);
                  }
                }
              }
              else if (fd.Type == DECIMAL_FIELD_TYPE)
              {
                // Here decimal fields are parsed as double, unlike AddSearchValue, which uses
                // decimal.
                double numberValue = 0.0;
                if (!Double.TryParse(value, out numberValue))
                  continue;
                else
                {
                  parameterName = FULL_DEC_PARAM_NAME;
                  if (!parameterNames.Contains(parameterName))
                  {
                    dbArgs.Add(parameterName, numberValue);
                    parameterNames.Add(parameterName);
                  }
                }
              }
              else if (fd.Type == KEYWORD_FIELD_TYPE)
              {
                // Keyword fields match through their own Keywords_ table and skip the column
                // comparison below.
                whereClause += " OR d.Id in (select DocumentId from " + KEYWORDS_TABLE_PREFIX + fd.Name + " where Content Match @FullTextMatch)";
                continue;
              }
              else
              {
                parameterName = FULL_TEXT_PARAM_NAME;
                if (!parameterNames.Contains(parameterName))
                {
                  // The text parameter gets '%' in place of '*' for LIKE.
                  dbArgs.Add(parameterName, value.Replace(WILD_CARD_CHAR, LIKE_SEARCH_CHAR));
                  parameterNames.Add(parameterName);
                }
              }
              string searchType = string.Empty;
              // E.g. searching inv* adds ' OR F_Title LIKE @FullTextAsText' with value inv%;
              // without '*' the test is '='.
              if (value.Contains(WILD_CARD_CHAR))
                searchType = " LIKE @";
              else
                searchType = " = @";
              whereClause += " OR " + FIELD_COLUMN_PREFIX + fd.Name + searchType + parameterName;
            }
            whereClause += ")";
          }

          // Keyword joins are concatenated in dictionary order into the FROM part.
          string keywordsList = string.Empty;
          foreach (string keywordClause in keywordsJoins.Values)
          {
            keywordsList += keywordClause;
          }

          string sortColumn = sidx;
          // E.g. sidx F_Title becomes Title, and is sorted as F_Title only if Title is a
          // search-list field.
          if (sortColumn.StartsWith(FIELD_COLUMN_PREFIX))
            sortColumn = sortColumn.Substring(FIELD_COLUMN_PREFIX.Length);
              // Sorting is restricted: an unknown column falls back to Id, and any sord other than
              // ASC (case-insensitive) gives DESC.
              string query = String.Format("SELECT {0} FROM Documents as d {1} {2} {3} ORDER BY {4} {5} LIMIT @Limit OFFSET @Offset", columns, keywordsList, joinFulltextPart, whereClause, searchListFields.Contains(sortColumn) ? FIELD_COLUMN_PREFIX + sortColumn : "Id", sord.ToUpper() == "ASC" ? "ASC" : "DESC");
              // Dapper returns each untyped row as an object that also implements
              // IDictionary<string, object>, so columns can be read and added by name.
              var results = DataContext.Current.Connection.Query(query, dbArgs).Cast<IDictionary<string, Object>>().ToArray();
              if (DataContext.Current.Dialogs.HasVersioning)
                  results = IncludeOlderVersions(results,columns);
              else
              {
                  // Without versioning, each row becomes a top-level, collapsed tree node whose id
                  // copies Id.
                  foreach (var row in results)
                  {
                      row["id"] = row["Id"];
                      row["level"] = "0";
                      row["parent"] = "";
                      row["expanded"] = "false";
                  }
              }
          // Converters run after the tree fields are set, each one over every row in list order.
          foreach (var row in results)
          {
            foreach (var converter in DataContext.Current.DataConverters)
            {
              converter.Convert(row);
            }
          }
          // Counts matches with the same joins, conditions and parameters; Limit and Offset stay
          // in dbArgs, but this text doesn't reference them.
          string countSearch = String.Format("SELECT COUNT(distinct d.Id) FROM Documents as d {0} {1} {2}", keywordsList, joinFulltextPart, whereClause);
          var number = DataContext.Current.Connection.Query<long>(countSearch, dbArgs).First();
          // E.g. 41 matches with 20 rows per page give 3 pages.
          var totalpages = Math.Ceiling(number / (double)rows);
          return new { page, records = number, rows = results, total = totalpages };
        }

        /// <summary>
        /// Builds the tree list in which each document is followed directly by its older versions,
        /// and each of those names it as parent.
        /// </summary>
        private IDictionary<string, Object>[] IncludeOlderVersions(IDictionary<string, Object>[] docs, string resultColumns) {
            List<IDictionary<string, Object>> res = new List<IDictionary<string, Object>>();
            foreach (var d in docs) {
                d["id"] = d["Id"];
                d["level"] = "0";
                d["parent"] = "";
                d["expanded"] = "false";
                res.Add(d);
                // Older versions are fetched only when F_DWVERID is among the selected columns;
                // otherwise the document is a leaf.
                if (d.ContainsKey("F_DWVERID")) {
                    // This runs one extra query for each listed document.
                    var olderVersions = GetOlderVersions(d["F_DWVERID"],resultColumns);
                    if (olderVersions.Length > 0)
                        d["isLeaf"] = "false";
                    else
                        d["isLeaf"] = "true";
                    foreach (var ov in olderVersions) {
                        ov["id"] = ov["Id"];
                        ov["level"] = "1";
                        // parent is the string form of the latest document's id.
                        ov["parent"] = d["id"].ToString();
                        ov["expanded"] = "false";
                        ov["isLeaf"] = "true";
                        res.Add(ov);
                    }
                }
                else {
                    d["isLeaf"] = "true";
                }
            }
            return res.ToArray();
        }

        private IDictionary<string, Object>[] GetOlderVersions(Object verId, string resultColumns) {
            // Reuses the caller's column list, so child rows have the same columns; it picks rows
            // with the same version id and a null IsLatestVersion, newest F_DWSYSVERSION first.
            string query = string.Format("SELECT {0} FROM Documents as d WHERE d.F_DWVERID = @VerId AND d.IsLatestVersion IS NULL ORDER BY {1}", resultColumns, "F_DWSYSVERSION" + " DESC");
            DynamicParameters dbArgs = new DynamicParameters();
            dbArgs.Add("VerId", verId);
            return DataContext.Current.Connection.Query(query, dbArgs).Cast<IDictionary<string, Object>>().ToArray();
        }

        /// <summary>
        /// Adds a MATCH condition on columnName for request parameter valueName; it adds nothing
        /// when the parameter is missing or all its values are empty, and without keywords more
        /// than one value also adds nothing.
        /// </summary>
        private void AddFulltextValue(DynamicParameters dbArgs, ref string whereClause, ref string joinFulltextPart, string valueName, string columnName, bool keywords)
      {
        var values = requestParams.GetValues(valueName);
        if (values == null || values.Length < 1)
          return;
        bool anyHasValue = false;
        foreach (var s in values)
        {
          if (!String.IsNullOrEmpty(s))
          {
            anyHasValue = true;
            break;
          }
        }
        if (!anyHasValue) return;
        if (!keywords && values.Length > 1) return;

        CreateWhereClauseIfNull(ref whereClause);
        // Parameter name such as match_Tags.
        string parameterName = "match_" + valueName;
        if (keywords) {
            string[] tokens;
            List<string> splitted = new List<string>();
            if (String.IsNullOrEmpty(joinFulltextPart))
                joinFulltextPart = String.Format("join {0} on d.Id = {0}.DocumentId ", KEYWORDS_TABLE_PREFIX + valueName);
            foreach (var s in values) {
                // Each value may hold several keywords separated by Environment.NewLine; all are
                // joined with commas, e.g. red and blue plus green on two lines give
                // red,blue,green.
                tokens = s.Split(new string[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                if (tokens != null && tokens.Length > 0)
                    splitted.AddRange(tokens);
            } 
            if (splitted != null && splitted.Count > 0) {
                string tokensString = string.Empty;
                foreach (var spl in splitted) {
                    if (tokensString != string.Empty)
                        tokensString += ",";
                    tokensString += spl;
                }
                whereClause += columnName + " MATCH @" + parameterName;
                dbArgs.Add(parameterName, tokensString);
            }
        } else {
            if (String.IsNullOrEmpty(joinFulltextPart))
                joinFulltextPart = "join Fulltext as f on d.Id = f.DocumentId";
            whereClause += "((" + columnName + " MATCH @" + parameterName;
            dbArgs.Add(parameterName, values[0]);
        }
      }
      
      /// <summary>
      /// Adds one comparison of column F_ plus field name against SQL parameter valueName; it adds
      /// nothing unless there is exactly one non-empty value that parses for the field's type, so
      /// each range bound stands alone.
      /// </summary>
      private void AddSearchValue(DynamicParameters dbArgs, ref string whereClause, SelectComparisonType type, string valueName, FieldData field)
      {
        Object value = null;
        var values = requestParams.GetValues(valueName);
        if (values == null || values.Length != 1 || String.IsNullOrEmpty(values[0]))
          return;
        if (field.Type == DATE_FIELD_TYPE)
        {
          DateTime dateValue = DateTime.MinValue;
          // Dates are parsed with the data context's format provider; a failed parse adds no
          // condition.
          if (!DateTime.TryParse(values[0], DataContext.Current.DateFormatProvider, DateTimeStyles.None, out dateValue))
            return;
          value = dateValue;
        }
        else if (field.Type == DATE_TIME_FIELD_TYPE)
        {
          DateTime dateValue = DateTime.MinValue;
          if (!DateTime.TryParse(values[0], DataContext.Current.DateFormatProvider, DateTimeStyles.None, out dateValue))
            return;
          // An optional time_ parameter, e.g. time_from_F_Created, adds a time of day before the
          // UTC shift.
          var times = requestParams.GetValues("time_" + valueName);
          if (times != null && times.Length > 0)
            dateValue=AddTime(dateValue, times[0]);
          // Shifts local time to UTC by the server's offset at that date, as in the full-text
          // path.
          dateValue=dateValue.Subtract(TimeZoneInfo.Local.GetUtcOffset(dateValue));
          value = dateValue;
        }
        else if (field.Type == NUMERIC_FIELD_TYPE)
        {
          double numberValue = 0.0;
          if (!Double.TryParse(values[0], out numberValue))
            return;
          value = numberValue;
        }
        else if (field.Type == DECIMAL_FIELD_TYPE)
        {
          decimal numberValue = 0;
          // Parsing as decimal keeps the exact digits that were typed.
          if (!Decimal.TryParse(values[0], out numberValue))
            return;
          value = numberValue;
        }
        else
          value = values[0];
 
        // The connector is added only after parsing has succeeded, so a failed value leaves the
        // clause unchanged.
        CreateWhereClauseIfNull(ref whereClause);
        string comparison = string.Empty;
        switch (type)
        {
          case SelectComparisonType.GreaterOrEqual:
            comparison = " >= @";
            break;
          case SelectComparisonType.LessOrEqual:
            comparison = " <= @";
            break;
          default:
            // For callers using Equal, the value is the raw string, so '*' becomes '%' here.
            if (values[0].Contains(WILD_CARD_CHAR))
            {
              if (value is string) value = ((string)value).Replace(WILD_CARD_CHAR, LIKE_SEARCH_CHAR);
              comparison = " LIKE @";
            }
            else
              comparison = " = @";
            break;
        }

        // E.g. adds 'F_Amount >= @from_F_Amount ' and binds the parsed value under from_F_Amount.
        whereClause += FIELD_COLUMN_PREFIX + field.Name + comparison + valueName + " ";
        dbArgs.Add(valueName, value);
      }

      /// <summary>
      /// Adds an h:m:s time to date; missing or non-numeric parts are skipped, e.g. 7:xx:15 adds 7
      /// hours and 15 seconds.
      /// </summary>
      private DateTime AddTime(DateTime date, string p)
      {
        if (String.IsNullOrEmpty(p)) return date;
        var values = p.Split(':');
        double h = 0.0;
        double m = 0.0;
        double s = 0.0;
        if (values.Length > 0 && Double.TryParse(values[0], out h))
          date = date.AddHours(h);
        if (values.Length > 1 && Double.TryParse(values[1], out m))
          date = date.AddMinutes(m);
        if (values.Length > 2 && Double.TryParse(values[2], out s))
          date = date.AddSeconds(s);
        return date;
      }
      /// <summary>
      /// Appends ' WHERE ' to an empty clause and ' AND ' otherwise; callers must append their
      /// condition right after.
      /// </summary>
      private void CreateWhereClauseIfNull(ref string whereClause)
      {
        if (String.IsNullOrEmpty(whereClause))
          whereClause += " WHERE ";
        else
          whereClause += " AND ";
      }
      /// <summary>
      /// Returns true only when exactly one non-empty value parses as a double; otherwise value
      /// stays 0.
      /// </summary>
      private bool TryGetNumValueFromParams(string valueName, out double value)
      {
        value = 0.0;
        var values = requestParams.GetValues(valueName);
        if (values == null || values.Length != 1 || String.IsNullOrEmpty(values[0]))
          return false;

        double dblValue = 0.0;
        if (!Double.TryParse(values[0], out dblValue))
          return false;

        value = dblValue;
        return true;
      }

      /// <summary>
      /// Returns the stored file name of one section, or null when no row matches; DocumentViewer
      /// stops on null.
      /// </summary>
      public static string GetSectionFilename(int docId, int sectionNumber)
        {
          var results = DataContext.Current.Connection.Query<string>(String.Format(
               "SELECT {0} FROM {1} where {2} = {3} and {4} = {5}"
                    , DataContext.SECTION_DW_FILENAME_COLUMN
                    , DataContext.SECTION_TABLE_NAME
                    , DataContext.SECTION_DOCID_COLUMN, docId.ToString()
                    , DataContext.SECTION_NUMBER_COLUMN, sectionNumber.ToString()));
        
            return results.FirstOrDefault();
        }

        /// <summary>
        /// Returns number, original file name and size for each section of the document that has a
        /// stored file, as dictionaries.
        /// </summary>
        internal static object GetSectionHeaders(int docId)
        {
            return DataContext.Current.Connection.Query(String.Format(
                 "SELECT {0},{1},{2} FROM {3} where {4} = {5} AND {6} IS NOT NULL"
                      , DataContext.SECTION_NUMBER_COLUMN
                      , DataContext.SECTION_ORIGINAL_FILENAME_COLUMN
                      , DataContext.SECTION_FILESIZE_COLUMN
                      , DataContext.SECTION_TABLE_NAME
                      , DataContext.SECTION_DOCID_COLUMN, docId.ToString()
                      , DataContext.SECTION_DW_FILENAME_COLUMN)).Cast<IDictionary<string, Object>>();
        }

        /// <summary>
        /// Returns the document's workflows sorted by name, ignoring case.
        /// </summary>
        public static IEnumerable<Workflow> GetWorkflowHistoryNames(int docId) {
            return DataContext.Current.Connection.Query<Workflow>(String.Format(
                     "SELECT * FROM {0} WHERE {1} = @docId ORDER BY {2} COLLATE NOCASE ASC", DataContext.WORKFLOW_TABLE_NAME, DataContext.DOCID_COLUMN_NAME, DataContext.WF_NAME_COLUMN_NAME), new { docId = docId });
        }

        /// <summary>
        /// Loads each workflow with its task histories in date order, numbering the steps from 1.
        /// ReAssign histories carry a reassignment decision; all others can carry a task decision
        /// with its fields.
        /// </summary>
        public static WorkflowHistoryModel GetWorkflowHistory(int docId) {
            WorkflowHistoryModel model = new WorkflowHistoryModel();
            IEnumerable<Workflow> workflows = DataContext.Current.Connection.Query<Workflow>(String.Format(
                     "SELECT * FROM {0} WHERE {1} = @docId ORDER BY {2} COLLATE NOCASE ASC", DataContext.WORKFLOW_TABLE_NAME, DataContext.DOCID_COLUMN_NAME, DataContext.WF_NAME_COLUMN_NAME), new { docId = docId });
            foreach (Workflow wf in workflows) {
                wf.Stringify();
                IEnumerable<TaskHistory> histories = DataContext.Current.Connection.Query<TaskHistory>(String.Format(
                     "SELECT * FROM {0} where {1} = @wfId ORDER BY {2}", DataContext.WORKFLOW_HISTORY_TABLE_NAME, DataContext.WORKFLOW_ID_COLUMN_NAME, DataContext.TRANSACTION_DATE_COLUMN_NAME), new { wfId = wf.Id });
                // Step numbers restart at 1 for each workflow.
                int step = 1;
                foreach (TaskHistory history in histories) {
                    history.Stringify(step);
                    step++;
                    // A ReAssign history has a reassignment decision; any other history is checked
                    // for a task decision and that decision's fields.
                    if (history.TaskHistoryType == (long)TaskOperationType.ReAssign) {
                        ReasignDecision decision = DataContext.Current.Connection.Query<ReasignDecision>(String.Format(
                        "SELECT * FROM {0} where {1} = @taskId", DataContext.WORKFLOW_REASIGN_TABLE_NAME, DataContext.TASK_ID_COLUMN_NAME), new { taskId = history.Id }).FirstOrDefault();
                        if (decision != null) {
                            decision.Stringify();
                            history.ReasignDecision = decision;
                        }
                    }
                    else {
                        TaskDecision decision = DataContext.Current.Connection.Query<TaskDecision>(String.Format(
                        "SELECT * FROM {0} where {1} = @taskId", DataContext.WORKFLOW_DECISIONS_TABLE_NAME, DataContext.TASK_ID_COLUMN_NAME), new { taskId = history.Id }).FirstOrDefault();
                        if (decision != null) {
                            IEnumerable<TaskDecisionField> fields = DataContext.Current.Connection.Query<TaskDecisionField>(String.Format(
                            "SELECT * FROM {0} where {1} = @taskId", DataContext.WORKFLOW_DECISION_FIELDS_TABLE_NAME, DataContext.TASK_ID_COLUMN_NAME), new { taskId = history.Id });
                            foreach (TaskDecisionField fld in fields) {
                                fld.Stringify();
                            }
                            decision.Fields = fields;
                            history.TaskDecision = decision;
                        }
                    }
                }
                // Dapper's Query buffers results by default, so the history objects changed above
                // are the ones stored on the workflow.
                wf.Histories = histories;
            }
            model.Workflows = workflows;
            return model;
        }
   }
}
