/*
 * Serves five MVC actions that each set ViewBag.ID to "Hethong" and return the view of the same
 * name. Backup also builds a time-stamped .bak path from the current local time and passes it on.
 */
using System;
using System.Web.Mvc;
using Core.Controllers;
namespace Pkham.Controllers
{
    
    
    public class HethongController : BaseController
    {
        
        public ActionResult Index()
        {
            ViewBag.ID = "Hethong";
            return View();
        }
        
        public ActionResult Madonvi()
        {
            ViewBag.ID = "Hethong";
            return View();
        }
        
        public ActionResult Backup()
        {
            // The path has the form D:\Data\<year>\QLPK_<stamp>.bak. The "HH" in the stamp is a
            // 24-hour clock, so 14:05:09 is written as 140509.
            string file = "D:\\Data\\" + DateTime.Now.Year + "\\QLPK_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            ViewBag.ID = "Hethong";
            // The path is only handed to the view in ViewBag.file. Nothing here creates the folder
            // or writes the file.
            ViewBag.file = file;
            return View();
        }
        
        public ActionResult Doimatkhau()
        {
            ViewBag.ID = "Hethong";
            return View();
        }
        
        public ActionResult Nguoisudung()
        {
            ViewBag.ID = "Hethong";
            return View();
        }
    }
}
