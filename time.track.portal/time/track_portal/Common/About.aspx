<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.Common.About" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>About</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
            <img id="aboutLogoImage" runat="server" />
            <div id="aboutTitleText" runat="server"></div>
            <dx:ASPxLabel ID="ASPxLabelUsers" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelLogins" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelTerminals" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelSMSAcquired" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelSMSSent" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelSMSAvailable" runat="server" />
            <div id="modules_container_time" runat="server"></div>
            <dx:ASPxLabel ID="modulo_cloudservice" runat="server" />
            <dx:ASPxLabel ID="module_automatic_scales" runat="server" />
            <dx:ASPxLabel ID="modulo_dashboardbi" runat="server" />
            <dx:ASPxLabel ID="modulo_teletrabalho" runat="server" />
            <dx:ASPxLabel ID="modulo_gestao_tarefas" runat="server" />
            <dx:ASPxLabel ID="modulo_api" runat="server" />
            <div id="modules_container_access" runat="server"></div>
            <dx:ASPxLabel ID="modulo_cloudservice_access" runat="server" />
            <dx:ASPxLabel ID="modulo_visitantes" runat="server" />
            <dx:ASPxLabel ID="modulo_desporto" runat="server" />
            <dx:ASPxLabel ID="modulo_contagem_pessoas" runat="server" />
            <dx:ASPxLabel ID="modulo_api_access" runat="server" />
            <a id="companyUrl" runat="server"></a>
            <div id="companyUrlText" runat="server"></div>
            <a id="siteUrl" runat="server"></a>
            <div id="siteUrlText" runat="server"></div>
            <a id="helpdeskUrl" runat="server"></a>
            <div id="helpdeskUrlText" runat="server"></div>
            <dx:ASPxLabel ID="ASPxLabelVersion" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelHardwareID" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelCopyright" runat="server" />
            <a id="appStoreUrl" runat="server"></a>
            <a id="googlePlayUrl" runat="server"></a>
</form>
</body>
</html>
