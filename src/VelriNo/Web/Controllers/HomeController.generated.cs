using System.Web.Mvc;

namespace VelriNo.Web.Controllers
{
    public partial class HomeController
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public const string NameConst = "Home";

        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public HomeController Actions { get { return MVC.Home; } }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        static readonly ActionNamesClass s_actions = new ActionNamesClass();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActionNamesClass ActionNames { get { return s_actions; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionNamesClass
        {
            public readonly string Index = "Index";
            public readonly string Search = "Search";
            public readonly string GetSectionHeaders = "GetSectionHeaders";
            public readonly string GetDocumentWorkflowNames = "GetDocumentWorkflowNames";
            public readonly string GetDocumentHistory = "GetDocumentHistory";
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionNameConstants
        {
            public const string Index = "Index";
            public const string Search = "Search";
            public const string GetSectionHeaders = "GetSectionHeaders";
            public const string GetDocumentWorkflowNames = "GetDocumentWorkflowNames";
            public const string GetDocumentHistory = "GetDocumentHistory";
        }


        static readonly ActionParamsClass_Search s_params_Search = new ActionParamsClass_Search();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActionParamsClass_Search SearchParams { get { return s_params_Search; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionParamsClass_Search
        {
            public readonly string page = "page";
            public readonly string rows = "rows";
            public readonly string sidx = "sidx";
            public readonly string sord = "sord";
        }
        static readonly ActionParamsClass_GetSectionHeaders s_params_GetSectionHeaders = new ActionParamsClass_GetSectionHeaders();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActionParamsClass_GetSectionHeaders GetSectionHeadersParams { get { return s_params_GetSectionHeaders; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionParamsClass_GetSectionHeaders
        {
            public readonly string docId = "docId";
        }
        static readonly ActionParamsClass_GetDocumentWorkflowNames s_params_GetDocumentWorkflowNames = new ActionParamsClass_GetDocumentWorkflowNames();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActionParamsClass_GetDocumentWorkflowNames GetDocumentWorkflowNamesParams { get { return s_params_GetDocumentWorkflowNames; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionParamsClass_GetDocumentWorkflowNames
        {
            public readonly string docId = "docId";
        }
        static readonly ActionParamsClass_GetDocumentHistory s_params_GetDocumentHistory = new ActionParamsClass_GetDocumentHistory();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActionParamsClass_GetDocumentHistory GetDocumentHistoryParams { get { return s_params_GetDocumentHistory; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ActionParamsClass_GetDocumentHistory
        {
            public readonly string docId = "docId";
        }

        static readonly ViewNames s_views = new ViewNames();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ViewNames Views { get { return s_views; } }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
        public class ViewNames
        {
            public readonly string Index = "~/Views/Home/Index.aspx";
            public readonly string SearchDialogField = "~/Views/Home/SearchDialogField.ascx";
            public readonly string WorkflowHistoryView = "~/Views/Home/WorkflowHistoryView.ascx";
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Area = "";
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Name = "Home";






        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public HomeController() { }
        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected HomeController(T4MVC.Dummy d) { }
        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected System.Web.Mvc.RedirectToRouteResult RedirectToAction(System.Web.Mvc.ActionResult result)
        {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Web.Mvc.NonAction]
        public System.Web.Mvc.JsonResult GetSectionHeaders()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.GetSectionHeaders);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Web.Mvc.NonAction]
        public System.Web.Mvc.PartialViewResult GetDocumentWorkflowNames()
        {
            return new T4MVC_PartialViewResult(Area, Name, ActionNames.GetDocumentWorkflowNames);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute, System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Web.Mvc.NonAction]
        public System.Web.Mvc.JsonResult GetDocumentHistory()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.GetDocumentHistory);
        }
    }
}
