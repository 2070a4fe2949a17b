namespace ASP
{
    /// <summary>
    /// Application class of the precompiled site: the Global.asax that derives from MvcApplication.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : global::VelriNo.Web.MvcApplication
    {
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
