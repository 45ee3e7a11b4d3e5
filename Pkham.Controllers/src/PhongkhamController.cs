/*
 * Returns the default view for its single Index action and sets no ViewBag values.
 */
using System.Web.Mvc;
using Core;
using Core.Controllers;
namespace Pkham.Controllers
{
    
    
    public class PhongkhamController : BaseController
    {
        
        public ActionResult Index()
        {
            return View();
        }
    }
}
