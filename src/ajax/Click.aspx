<%@ Page Language="C#" Src="Click.aspx.cs" Inherits="ajax_Click" %>
<div id="divResult" runat="server"></div>
