<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelDepartments" MasterPageFile="~/Popups.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server"></dx:ASPxLabel><br />
            <uc:SelectionTree ID="SelectionTree" runat="server" Tree="Departments"></uc:SelectionTree><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
