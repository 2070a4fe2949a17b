namespace VelriNo.Web
{
    using System.Web.Mvc;
    using System.Web.Routing;

    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Sends .axd handler requests past MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );
        }

        protected void Application_Start()
        {
            // Areas register first because routing takes the first match, and Default would
            // otherwise catch area URLs.
            AreaRegistration.RegisterAllAreas();

            RegisterRoutes(RouteTable.Routes);
        }

        protected void Application_EndRequest()
        {
            // The data context a request made opens its own connection, which closes with the request.
            var dataContext = Context.Items[Models.DataContext.HTTP_CONTEXT_DATACONTEXT_KEY] as Models.DataContext;
            if (dataContext != null)
                dataContext.Connection.Dispose();
        }

    }
}
