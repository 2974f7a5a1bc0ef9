<%@ Page Language="C#" %>
<%-- The site's root page: pages that a visitor may not use (WhoseIn, the employee information master) send
     the visitor here, and it sends the visitor on to the sign-in. --%>
<% Response.Redirect("~/AdminLogin.aspx"); %>
