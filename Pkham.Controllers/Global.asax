<%@ Application Inherits="Pkham.Controllers.MvcApplication" Language="C#" %>
