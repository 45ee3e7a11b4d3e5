/*
 * Registers two routes at startup: Web API calls under api/{controller}/{id}, and MVC pages under
 * {controller}/{action}/{id}, where an empty path falls to Login's Index action.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace Pkham.Controllers
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config => config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional }));
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Login", action = "Index", id = UrlParameter.Optional });
        }
    }
}
