#pragma warning disable 1591

using System.Web.Mvc;

[System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
public static class MVC
{
    public static VelriNo.Web.Controllers.HomeController Home = new VelriNo.Web.Controllers.T4MVC_HomeController();
    public static T4MVC.SharedController Shared = new T4MVC.SharedController();
}

namespace VelriNo.Web.Controllers
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
    public partial class T4MVC_HomeController: VelriNo.Web.Controllers.HomeController {
        public T4MVC_HomeController():base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Index, null);
            return callInfo;
        }
        public override System.Web.Mvc.JsonResult Search(uint page, uint rows, string sidx, string sord) {
            var callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.Search);
            callInfo.RouteValueDictionary.AddRouteValues("page", page);
            callInfo.RouteValueDictionary.AddRouteValues("rows", rows);
            callInfo.RouteValueDictionary.AddRouteValues("sidx", sidx);
            callInfo.RouteValueDictionary.AddRouteValues("sord", sord);
            return callInfo;
        }
        public override System.Web.Mvc.JsonResult GetSectionHeaders(int docId) {
            var callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.GetSectionHeaders);
            callInfo.RouteValueDictionary.AddRouteValues("docId", docId);
            return callInfo;
        }
        public override System.Web.Mvc.PartialViewResult GetDocumentWorkflowNames(int docId) {
            var callInfo = new T4MVC_PartialViewResult(Area, Name, ActionNames.GetDocumentWorkflowNames);
            callInfo.RouteValueDictionary.AddRouteValues("docId", docId);
            return callInfo;
        }
        public override System.Web.Mvc.JsonResult GetDocumentHistory(int docId) {
            var callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.GetDocumentHistory);
            callInfo.RouteValueDictionary.AddRouteValues("docId", docId);
            return callInfo;
        }

    }
}

#pragma warning restore 1591
