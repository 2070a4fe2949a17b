/*
 * The control is rendered through Html.RenderPartial with one FieldData as its model.
 * FrameworkInitialize attaches a single render method. That method picks the markup by comparing
 * Model.Type with the DBSeeker type constants and builds every input name from those constants and
 * the field's name.
 */
using System;
using System.Web;
using System.Web.Mvc;
using VelriNo.Web;
using VelriNo.Web.Models;
using VelriNo.Web.Utils;

namespace ASP
{
    /// <summary>
    /// Control class for one search field, with its inputs named as DBSeeker reads them from the
    /// request: a from/to range for dates, date-times and numbers, one keyword a line for keyword
    /// fields, and a single value otherwise.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class views_home_searchdialogfield_ascx : System.Web.Mvc.ViewUserControl<FieldData>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public views_home_searchdialogfield_ascx()
        {
            this.AppRelativeVirtualPath = "~/Views/Home/SearchDialogField.ascx";
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(views_home_searchdialogfield_ascx @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            string type = Model.Type;
            // Key used for range and single inputs: the prefix plus the field name, which the
            // tests show as F_Company for Company. Keyword fields do not use it.
            string column = DBSeeker.FIELD_COLUMN_PREFIX + Model.Name;
            @__w.Write("<div class=\"search-field\">\r\n    <label>");
            @__w.Write(Html.Encode(Model.Label));
            @__w.Write("</label>\r\n");
            // Numeric and decimal share the number class, while date and date-time share date. Any
            // type matching none of these constants or the keyword type falls to the single text
            // box.
            if (type == DBSeeker.DATE_FIELD_TYPE || type == DBSeeker.DATE_TIME_FIELD_TYPE || type == DBSeeker.NUMERIC_FIELD_TYPE || type == DBSeeker.DECIMAL_FIELD_TYPE)
            {
                string inputClass = type == DBSeeker.NUMERIC_FIELD_TYPE || type == DBSeeker.DECIMAL_FIELD_TYPE ? "number" : "date";
                // The from bound is written before the to bound. For the date-time field Received
                // the tests expect from_F_Received and time_from_F_Received, then the same pair
                // with to_.
                foreach (var bound in new[] { new { Prefix = DBSeeker.RANGE_FIELD_FROM, Text = Resources.SearchFieldFrom }, new { Prefix = DBSeeker.RANGE_FIELD_TO, Text = Resources.SearchFieldTo } })
                {
                    @__w.Write("    <span class=\"range\">");
                    @__w.Write(Html.Encode(bound.Text));
                    @__w.Write(" <input type=\"text\" class=\"");
                    @__w.Write(inputClass);
                    @__w.Write("\" name=\"");
                    @__w.Write(bound.Prefix + column);
                    @__w.Write("\" />");
                    // Only date-time adds a time box. Its name is time_ in front of the bound's
                    // name, which keeps it paired with its date input.
                    if (type == DBSeeker.DATE_TIME_FIELD_TYPE)
                    {
                        @__w.Write(" <input type=\"text\" class=\"time\" name=\"time_");
                        @__w.Write(bound.Prefix + column);
                        @__w.Write("\" />");
                    }
                    @__w.Write("</span>\r\n");
                }
            }
            else if (type == DBSeeker.KEYWORD_FIELD_TYPE)
            {
                // Keywords go under the bare field name, without the column prefix (Tags in the
                // tests). One textarea holds several keywords, one a line, and a search needs them
                // all.
                @__w.Write("    <textarea rows=\"3\" name=\"");
                @__w.Write(Html.Encode(Model.Name));
                @__w.Write("\"></textarea>\r\n");
            }
            else
            {
                // Any other type gets one box under the prefixed name, for an exact value or a
                // trailing-* wildcard, as the text-field tests send.
                @__w.Write("    <input type=\"text\" name=\"");
                @__w.Write(Html.Encode(column));
                @__w.Write("\" />\r\n");
            }
            @__w.Write("</div>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
