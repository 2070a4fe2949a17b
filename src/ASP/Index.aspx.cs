/*
 * Renders the archive's main page into the shared master layout from a DialogsData model.
 * FrameworkInitialize builds the control tree, which sets the master file and registers five
 * content templates. Each template's build method only attaches a render delegate, so a region's
 * HTML is written by the matching render method when the master renders that placeholder. The side
 * region holds the search inputs and the main region the empty grid and dialog shells. The scripts
 * region serializes the grid columns, action URLs and localized texts into a global object for
 * home.index.js, which is loaded right after it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Script.Serialization;
using VelriNo.Web;
using VelriNo.Web.Models;

namespace ASP
{
    /// <summary>
    /// Page class for the main page: the search panel, the result grid and the dialogs, filled into
    /// the five regions of the shared layout.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class views_home_index_aspx : System.Web.Mvc.ViewPage<DialogsData>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public views_home_index_aspx()
        {
            // Records the view path this class stands for, which the page uses as its base when it
            // resolves relative paths.
            this.AppRelativeVirtualPath = "~/Views/Home/Index.aspx";
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTitleContent(System.Web.UI.Control @__ctrl)
        {
            // The build method does no rendering itself: it gives the placeholder control a
            // delegate, so the region is written straight to the output by that method when the
            // master renders the placeholder.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTitleContent));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlStyles(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderStyles));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlSideContent(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderSideContent));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlMainContent(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderMainContent));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScripts(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderScripts));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(views_home_index_aspx @__ctrl)
        {
            // The template names are the placeholder IDs of the master page.
            @__ctrl.MasterPageFile = "~/Views/Shared/Main.Master";
            // A template name that matches no content placeholder of Main.Master makes the page
            // fail when the master is built, so renaming a placeholder needs the same change here.
            this.AddContentTemplate("TitleContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlTitleContent)));
            this.AddContentTemplate("Styles", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlStyles)));
            this.AddContentTemplate("SideContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlSideContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlMainContent)));
            this.AddContentTemplate("Scripts", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScripts)));
        }

        private void @__RenderTitleContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // Encoded, so markup inside the container name shows as text in the title.
            @__w.Write(Html.Encode(Model.ContainerName));
        }

        private void @__RenderStyles(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n    <link href=\"");
            // Url.Content turns the app-relative path into one that works under whatever virtual
            // directory the site runs in.
            @__w.Write(this.Url.Content("~/Content/ui.jqgrid.css"));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\">\r\n");
        }

        /// <summary>
        /// The search panel: one SearchDialogField control per search field, then the full-text box
        /// when the archive has full text.
        /// </summary>
        private void @__RenderSideContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n<h2 class=\"container-name\">");
            @__w.Write(Html.Encode(Model.ContainerName));
            @__w.Write("</h2>\r\n<p class=\"container-description\">");
            @__w.Write(Html.Encode(Model.ContainerDescription));
            @__w.Write("</p>\r\n<form id=\"search-form\" action=\"#\">\r\n");
            // One partial per search field, in the list's order, each writing its own labelled
            // block. An empty field list leaves only the optional full-text box and the buttons.
            foreach (FieldData field in Model.SearchList.Fields)
            {
                Html.RenderPartial("SearchDialogField", field);
            }
            // The full-text box is written only when the archive has full text. Its name is
            // DataContext.FULL_TEXT_URL_PARAM_NAME, which the tests send as fulltext_search.
            if (Model.HasFulltext)
            {
                @__w.Write("<div class=\"search-field\">\r\n    <label for=\"fulltext_search\">");
                @__w.Write(Html.Encode(Resources.SearchInTitle));
                @__w.Write("</label>\r\n    <input type=\"text\" id=\"fulltext_search\" name=\"");
                @__w.Write(DataContext.FULL_TEXT_URL_PARAM_NAME);
                @__w.Write("\" />\r\n</div>\r\n");
            }
            @__w.Write("<div class=\"search-buttons\">\r\n    <button type=\"submit\" id=\"search-button\" class=\"btn btn-primary\">");
            @__w.Write(Html.Encode(Resources.SearchButton));
            @__w.Write("</button>\r\n    <button type=\"reset\" id=\"reset-button\" class=\"btn\">");
            @__w.Write(Html.Encode(Resources.ResetButton));
            @__w.Write("</button>\r\n</div>\r\n</form>\r\n");
        }

        private void @__RenderMainContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // No rows are rendered here; the Search action serves them as JSON, and its URL is
            // passed on below as urls.search.
            @__w.Write("\r\n<table id=\"grid\"></table>\r\n<div id=\"pager\"></div>\r\n<div id=\"sections-dialog\" title=\"");
            @__w.Write(Html.Encode(Resources.OpenSectionTitle));
            // The sections list shows six entries at a time and starts empty, as do the warning
            // paragraph and the workflow dialog; only their titles are filled in here.
            @__w.Write("\">\r\n    <select id=\"sections-list\" size=\"6\"></select>\r\n</div>\r\n<div id=\"warning-dialog\" title=\"");
            @__w.Write(Html.Encode(Resources.WarningDialogTitle));
            @__w.Write("\"><p></p></div>\r\n<div id=\"workflow-dialog\"></div>\r\n");
        }

        /// <summary>
        /// Hands the grid's columns, the action URLs and the texts to the page script.
        /// </summary>
        private void @__RenderScripts(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // Controller name used for every URL below, so each action resolves on HomeController.
            string home = VelriNo.Web.Controllers.HomeController.NameConst;
            // One anonymous object carries everything as a single JSON value. Columns follow
            // ResultList in order, with name and index both the field's database name and hidden
            // set for fields not marked Visible. Texts maps each resource name to its string in
            // Resources.Culture: a missing name gives null, and a repeated name makes ToDictionary
            // throw. JavaScriptSerializer writes properties in declaration order, and the view
            // tests match that order as literal text.
            var page = new
            {
                hasVersioning = Model.HasVersioning,
                columns = Model.ResultList.Fields.Select(f => new
                {
                    name = f.GetDBName(),
                    index = f.GetDBName(),
                    label = f.GetJQGridLabel(),
                    width = f.GetJQGridWidth(),
                    formatter = f.GetJQGridColumnFormatter(),
                    formatoptions = f.GetJQGridColumnFormatOptions(),
                    align = f.GetGridAlign(),
                    hidden = !f.Visible
                }),
                urls = new
                {
                    search = Url.Action(MVC.Home.ActionNames.Search, home),
                    sections = Url.Action(MVC.Home.ActionNames.GetSectionHeaders, home),
                    open = Url.Action("OpenDocument", home),
                    workflowNames = Url.Action(MVC.Home.ActionNames.GetDocumentWorkflowNames, home),
                    history = Url.Action(MVC.Home.ActionNames.GetDocumentHistory, home)
                },
                texts = new[]
                {
                    "GridLoadText", "GridEmptyRecordsText", "GridPageText", "GridRecordText", "CannotLoadGridData",
                    "GridWfIconTooltip", "OkText", "OpenText", "CancelDialogText", "NoSectionsCountErrorMessage",
                    "CannotOpenFileErrorMessage", "WorkflowVersionLabel", "WorkflowStartDateLabel", "WorkflowEndDateLabel",
                    "WfColumnStepNumber", "WfColumnStepName", "WfColumnType", "WfColumnOperation", "WfColumnUser",
                    "WfColumnDateString", "WfColumnDecision", "NoDecisionLabel", "ReassignNewUsers", "ReassignSubject",
                    "ReassignMessageLabel", "ReassignMail"
                }.ToDictionary(name => name, name => Resources.ResourceManager.GetString(name, Resources.Culture))
            };
            // The data is assigned to a global variable before home.index.js is included, so the
            // script finds it when it runs.
            @__w.Write("\r\n    <script type=\"text/javascript\">var velrinoPage = ");
            // Replacing "</" with "<\/" stops any text in the data, such as a resource string
            // holding </script>, from ending the script element early. The JSON value stays the
            // same because \/ decodes to /.
            @__w.Write(new JavaScriptSerializer().Serialize(page).Replace("</", "<\\/"));
            @__w.Write(";</script>\r\n    <script src=\"");
            @__w.Write(this.Url.Content("~/Scripts/home.index.js"));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // MasterPageFile can only be set before the page's PreInit stage ends.
            // FrameworkInitialize runs earlier than that, which is why the tree and master are
            // attached here, right after base initialization.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
