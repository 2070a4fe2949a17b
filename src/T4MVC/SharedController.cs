#pragma warning disable 1591
#pragma warning disable 612

#region T4MVC

using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
namespace T4MVC {
    public class SharedController {
        static readonly ViewNames s_views = new ViewNames();
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewNames Views { get { return s_views; } }
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ViewNames {
        }
    }
}

#endregion T4MVC
#pragma warning restore 1591
#pragma warning restore 612
