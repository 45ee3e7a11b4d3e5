/*
 * Serves seven parameterless MVC actions. Each stores the same "Danhmuc" value in ViewBag.ID and
 * returns the view named after the action. The controller adds no state or logic of its own beyond
 * BaseController.
 */
using System.Web.Mvc;
using Core;
using Core.Controllers;
namespace Pkham.Controllers
{
    
    
    public class DanhmucController : BaseController
    {
        
        public ActionResult Index()
        {
            // Every action writes this same value, so a view reading ViewBag.ID cannot tell which
            // of these pages was requested.
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Chucvu()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Dantoc()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Tongiao()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Loaithuoc()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Donvitinh()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
        
        public ActionResult Dichvu()
        {
            ViewBag.ID = "Danhmuc";
            return View();
        }
    }
}
