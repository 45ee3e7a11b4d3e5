using System.Web.Mvc;

namespace Core.Controllers
{
    /// <summary>
    /// Every page behind sign-in: a request with no user in the session goes to the sign-in page.
    /// </summary>
    public class BaseController : Controller
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (Session["USER_SESSION"] == null)
            {
                filterContext.Result = RedirectToAction("Index", "Login");
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
