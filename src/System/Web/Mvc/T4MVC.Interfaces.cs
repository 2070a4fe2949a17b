#pragma warning disable 1591

namespace System.Web.Mvc
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
    public interface IModelUnbinder
    {
        void UnbindModel(System.Web.Routing.RouteValueDictionary routeValueDictionary, string routeName, object routeValue);
    }
}
namespace System.Web.Mvc
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
    public interface IModelUnbinder<in T> where T : class
    {
        void UnbindModel(System.Web.Routing.RouteValueDictionary routeValueDictionary, string routeName, T routeValue);
    }
}
#pragma warning restore 1591

[System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
public interface IT4MVCActionResult
{
    string Action { get; set; }

    string Controller { get; set; }

    System.Web.Routing.RouteValueDictionary RouteValueDictionary { get; set; }
    string Protocol { get; set; }
}
