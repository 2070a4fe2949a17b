/*
 * Serves the home page and the calls it makes: Index renders dialog data from the shared data
 * context, and the other actions pass request values to DBSeeker or DocumentViewer and return the
 * results as JSON or a partial view.
 */
using VelriNo.Web.Models;
using VelriNo.Web.Utils;
using System;
using System.Web;
using System.Web.Mvc;

namespace VelriNo.Web.Controllers
{
    public partial class HomeController : Controller
    {
        public virtual ActionResult Index()
        {
            var model = DataContext.Current.Dialogs;

            return View(model);
        }

        /// <summary>
        /// Defaults give page 1, 20 rows, sorted by Id ascending; AllowGet lets these JSON results
        /// answer GET requests, which MVC refuses by default.
        /// </summary>
        public virtual JsonResult Search(uint page = 1, uint rows = 20, string sidx = "Id", string sord = "ASC")
        {
            var dbClient = new DBSeeker(Request.Params);
            return Json(dbClient.BuildSearchResult(page, rows, sidx, sord), JsonRequestBehavior.AllowGet);
        }

        public void OpenDocument(int docId, int sectionNumber)
        {
            var appPath = Request.PhysicalApplicationPath;
            DocumentViewer.OpenDocumentNative(docId, sectionNumber, appPath);
        }

        public virtual JsonResult GetSectionHeaders(int docId)
        {
            var headers = DBSeeker.GetSectionHeaders(docId);
            return Json(headers, JsonRequestBehavior.AllowGet);
        }

        public virtual PartialViewResult GetDocumentWorkflowNames(int docId)
        {
            var workflowNames = DBSeeker.GetWorkflowHistoryNames(docId);
            return PartialView("WorkflowHistoryView", workflowNames);
        }

        public virtual JsonResult GetDocumentHistory(int docId)
        {
            var history = DBSeeker.GetWorkflowHistory(docId);
            return Json(history, JsonRequestBehavior.AllowGet);
        }
    }
}
