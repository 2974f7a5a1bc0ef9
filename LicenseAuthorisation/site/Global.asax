<%@ Application Inherits="ASP.global_asax" ClassName="Global" Language="C#" %>
