/*
 * Lays out the shared HTML shell for the site's MVC views: a head with stylesheets and scripts, a
 * side column with logo, side content and footer, a main column, and scripts at the end of the
 * body. The constructor registers five placeholder names and reads a string resource once per
 * type. FrameworkInitialize points the page at that resource, then builds five ContentPlaceHolder
 * children, each filled from the content page's template with the matching key. The render
 * delegate installed last writes the fixed markup and renders the children by position, so the
 * order they are added decides where each appears. The footer's forum link is chosen from app
 * settings by UI culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Configuration;

namespace ASP
{
    /// <summary>
    /// Master page class that content views fill through the five placeholders built below.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class views_shared_main_master : System.Web.Mvc.ViewMasterPage
    {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public views_shared_main_master()
        {
            // Sets the app-relative path the framework uses to identify this master page.
            this.AppRelativeVirtualPath = "~/Views/Shared/Main.Master";
            // Only the first instance reads the resource; later instances reuse the static copy,
            // which FrameworkInitialize passes to SetStringResourcePointer.
            if ((global::ASP.views_shared_main_master.@__initialized == false))
            {
                global::ASP.views_shared_main_master.@__stringResource = this.ReadStringResource();
                global::ASP.views_shared_main_master.@__initialized = true;
            }
            // Registers the placeholder names content pages may fill; they are lowercase forms of
            // the IDs set in the build methods.
            this.ContentPlaceHolders.Add("titlecontent");
            this.ContentPlaceHolders.Add("styles");
            this.ContentPlaceHolders.Add("sidecontent");
            this.ContentPlaceHolders.Add("maincontent");
            this.ContentPlaceHolders.Add("scripts");
        }

        /// <summary>
        /// Shared by all instances once the first constructor has read it; null before that.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Assigned by its build method during FrameworkInitialize, so it is null before then; the
        /// other placeholder fields follow the same pattern.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder TitleContent;
        
        /// <summary>
        /// Direct cast of the running application object, so it throws InvalidCastException if that
        /// object is not global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Direct cast as well; it throws InvalidCastException if the context profile is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Backing field for the title template; the build step overwrites it with the
        /// ContentTemplates lookup whenever ContentTemplates is non-null.
        /// </summary>
        global::System.Web.UI.ITemplate __Template_TitleContent;

        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.Mvc.ViewMasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_TitleContent
        {
            get
            {
                return this.__Template_TitleContent;
            }
            set
            {
                this.__Template_TitleContent = value;
            }
        }
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Styles;
        
        global::System.Web.UI.ITemplate __Template_Styles;

        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.Mvc.ViewMasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_Styles
        {
            get
            {
                return this.__Template_Styles;
            }
            set
            {
                this.__Template_Styles = value;
            }
        }
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder SideContent;
        
        global::System.Web.UI.ITemplate __Template_SideContent;

        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.Mvc.ViewMasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_SideContent
        {
            get
            {
                return this.__Template_SideContent;
            }
            set
            {
                this.__Template_SideContent = value;
            }
        }
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
        
        global::System.Web.UI.ITemplate __Template_MainContent;

        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.Mvc.ViewMasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_MainContent
        {
            get
            {
                return this.__Template_MainContent;
            }
            set
            {
                this.__Template_MainContent = value;
            }
        }
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Scripts;
        
        global::System.Web.UI.ITemplate __Template_Scripts;

        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.Mvc.ViewMasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_Scripts
        {
            get
            {
                return this.__Template_Scripts;
            }
            set
            {
                this.__Template_Scripts = value;
            }
        }

        /// <summary>
        /// Set after the static resource is read and never reset, so the read happens once per
        /// type.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlTitleContent()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.TitleContent = @__ctrl;
            @__ctrl.ID = "TitleContent";
            // When there are no content templates, the lookup is skipped and any template assigned
            // through the property is kept.
            if ((this.ContentTemplates != null))
            {
                this.__Template_TitleContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["TitleContent"]));
            }
            // A null template leaves the placeholder with no children instead of throwing.
            if ((this.__Template_TitleContent != null))
            {
                this.__Template_TitleContent.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlStyles()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Styles = @__ctrl;
            @__ctrl.ID = "Styles";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Styles = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Styles"]));
            }
            if ((this.__Template_Styles != null))
            {
                this.__Template_Styles.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlSideContent()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.SideContent = @__ctrl;
            @__ctrl.ID = "SideContent";
            if ((this.ContentTemplates != null))
            {
                this.__Template_SideContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["SideContent"]));
            }
            if ((this.__Template_SideContent != null))
            {
                this.__Template_SideContent.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlMainContent()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null))
            {
                this.__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null))
            {
                this.__Template_MainContent.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlScripts()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Scripts = @__ctrl;
            @__ctrl.ID = "Scripts";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Scripts = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Scripts"]));
            }
            if ((this.__Template_Scripts != null))
            {
                this.__Template_Scripts.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(views_shared_main_master @__ctrl)
        {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            // The add order fixes the child indices: 0 title, 1 styles, 2 side, 3 main, 4 scripts.
            // The render method reads the children by these positions, so reordering these blocks
            // moves content to the wrong places.
            @__ctrl1 = this.@__BuildControlTitleContent();
            @__parser.AddParsedSubObject(@__ctrl1);

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl2;
            @__ctrl2 = this.@__BuildControlStyles();
            @__parser.AddParsedSubObject(@__ctrl2);

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl3;
            @__ctrl3 = this.@__BuildControlSideContent();
            @__parser.AddParsedSubObject(@__ctrl3);

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl4;
            @__ctrl4 = this.@__BuildControlMainContent();
            @__parser.AddParsedSubObject(@__ctrl4);

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl5;
            @__ctrl5 = this.@__BuildControlScripts();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Replaces default child rendering: the children are drawn only where the method below
            // calls RenderControl on them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the page as literal strings, resolved URLs and localized text, and renders each
        /// placeholder at its position in the layout.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n<html lang=\"en\">\r\n<head>\r\n    <meta charset=\"utf-8\" />\r\n    <title>\r\n  " +
                    "      ");
            // Child 0, the title placeholder, is rendered inside the title element.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    </title>\r\n    <link href=\"~/favicon.ico\" rel=\"shortcut icon\" type=\"image/x-icon\"" +
                    " />\r\n    <meta name=\"viewport\" content=\"width=device-width\" />\r\n    <link href=\"");
            // Url.Content turns each app-relative Links path into a URL based on the current
            // application root.
            @__w.Write(this.Url.Content(@Links.Content.bootstrap.bootstrap_css));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\">\r\n    <link href=\"");
            @__w.Write(this.Url.Content(@Links.Content.themes.ralvivik.jquery_ui_css));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\">\r\n    <link href=\"");
            @__w.Write(this.Url.Content(@Links.Content.site_css));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\">\r\n    <link href=\"");
            @__w.Write(this.Url.Content(@Links.Content.jquery_timepicker_css));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\">\r\n    <script src=\"");
            @__w.Write(this.Url.Content(@Links.Scripts.modernizr_2_5_3_js));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(this.Url.Content(@Links.Scripts.numeral_min_js));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    ");
            // Child 1, the styles placeholder, comes after the site's own stylesheet and script
            // links, so page-specific styles are written later in the head.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n</head>\r\n<body>\r\n    <div class=\"container-fluid\">\r\n        <div class=\"row-f" +
                    "luid\">\r\n            <div class=\"side span5\">\r\n                <header>\r\n      " +
                    "              <h1 class=\"logo\">\r\n                        ");
            // Logo link pointing to Home.Index, with localized resource text.
            @__w.Write(this.Html.ActionLink(VelriNo.Web.Resources.LogoLinkText, MVC.Home.Index()));
            @__w.Write("</h1>\r\n                </header>\r\n                <section>\r\n                    " +
                    "");
            // Child 2, the side content, sits between the logo header and the footer.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                </section>\r\n                <footer>\r\n                    <d" +
                    "iv class=\"copyright\">&copy;RalviVik&nbsp;-&nbsp;");
            // Uses the server's local clock at render time.
            @__w.Write(DateTime.Now.Year);
            @__w.Write("</div>                    \r\n                    ");

  // Starts with the English forum setting. A UI culture whose name begins with "de", such as
  // "de-DE" or "de-CH", switches to the German setting; "en-US" or "fr-FR" keep the English one.
  var forumLink = WebConfigurationManager.AppSettings["forumEnglishLink"];

  if(CultureInfo.CurrentUICulture.Name.StartsWith("de"))
  {
      forumLink = WebConfigurationManager.AppSettings["forumGermanLink"];
  }

                    
            @__w.Write("                    \r\n                    <a id=\"forum\" href=\"");
            // The href is the chosen setting. If it is absent, the null writes nothing and the href
            // is empty.
            @__w.Write(forumLink);
            @__w.Write("\" title=\"");
            // The same localized text serves as the link's tooltip and, below, as the image's alt
            // text.
            @__w.Write(VelriNo.Web.Resources.ForumToolTipText);
            @__w.Write("\"><img alt=\"");
            @__w.Write(VelriNo.Web.Resources.ForumToolTipText);
            @__w.Write("\" src=\"../../Content/images/Forum.png\"/></a>\r\n                </footer>  " +
                    "              \r\n            </div>\r\n            <div class=\"main span7\">\r\n    " +
                    "            <section>\r\n                    " );
            // Child 3, the main content, renders inside the main column's section.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                </section>\r\n            </div>\r\n        </div>        \r\n    </d" +
                    "iv>\r\n    <script src=\"");
            // Library scripts are placed at the end of the body, after all visible content.
            @__w.Write(this.Url.Content(@Links.Scripts.jquery_1_7_2_js));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(this.Url.Content(@Links.Scripts.underscore_js));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(this.Url.Content(@Links.Scripts.jquery_ui_1_8_20_js));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(this.Url.Content(@Links.Scripts.jquery_timepicker_min_js));
            // Continues the markup after the last script URL by writing 645 bytes of the shared
            // string resource as UTF-8, starting at offset 24498. This depends on
            // SetStringResourcePointer having run in FrameworkInitialize.
            this.WriteUTF8ResourceString(@__w, 24498, 645, true);
            // Child 4, the scripts placeholder, is rendered after every library script tag, so
            // page scripts appear below them in the document.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n</body>\r\n</html>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The base setup runs first, before the resource pointer and the control tree are set.
            base.FrameworkInitialize();
            // Must run before the render method calls WriteUTF8ResourceString, which reads from
            // this resource.
            this.SetStringResourcePointer(global::ASP.views_shared_main_master.@__stringResource, 0);
            // Builds the children and installs the render delegate on this instance.
            this.@__BuildControlTree(this);
        }
    }
}
