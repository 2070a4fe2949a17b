/*
 * Renders the workflows of one document as a list of links, each carrying its workflow's id in a
 * data attribute, followed by an empty details container. The model is a sequence of Workflow
 * objects; an empty sequence still writes the list element but no items.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using VelriNo.Web.Models;

namespace ASP
{
    /// <summary>
    /// Control class for a document's workflow names; the page script fills the chosen workflow's
    /// steps into the details element from GetDocumentHistory.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class views_home_workflowhistoryview_ascx : System.Web.Mvc.ViewUserControl<IEnumerable<Workflow>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public views_home_workflowhistoryview_ascx()
        {
            this.AppRelativeVirtualPath = "~/Views/Home/WorkflowHistoryView.ascx";
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(views_home_workflowhistoryview_ascx @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("<div class=\"workflow-history\">\r\n    <ul class=\"workflow-names\">\r\n");
            // One item per workflow, in model order. The name is encoded, while the id is written
            // as is into data-workflow-id (1 for the sample's first workflow in the tests).
            foreach (Workflow workflow in Model)
            {
                @__w.Write("        <li><a href=\"#\" data-workflow-id=\"");
                @__w.Write(workflow.Id);
                @__w.Write("\">");
                @__w.Write(Html.Encode(workflow.WfName));
                @__w.Write("</a></li>\r\n");
            }
            @__w.Write("    </ul>\r\n    <div class=\"workflow-details\"></div>\r\n</div>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
