/*
 * Shows a login form and checks the posted credentials through Hethong.Dangnhaphethong. On success
 * it stores the returned user in session under "USER_SESSION" and redirects to the Hethong index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Core;
using Core.SessionState;
using Pkham.Data;
using Pkham.Data.Model;

namespace Pkham.Controllers
{
    public class LoginController : Controller
    {
        private readonly Hethong _hethong = new Hethong();

        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Posts without a valid anti-forgery token are rejected before this action runs.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Dangnhaphethong(Nguoisudung nguoisudung)
        {
            try
            {
                nguoisudung.CheckValidate();
                var nsd = _hethong.Dangnhaphethong(nguoisudung.nsd, nguoisudung.Matkhau);
                SessionHelper.SaveSession(nsd, "USER_SESSION");
                return RedirectToAction("Index", "Hethong");
            }
            catch (Exception exception)
            {
                // Any exception from validation, lookup or saving becomes a form-level error with
                // an empty key, shown on the re-rendered Index view.
                ModelState.AddModelError("", exception.Message);
                return View("Index");
            }
        }
    }
}
