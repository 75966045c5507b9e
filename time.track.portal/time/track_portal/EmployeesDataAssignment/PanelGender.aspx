<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelGender" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelGender" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxRadioButtonList ID="ASPxRadioButtonListGender" runat="server"><Items><dx:ListEditItem Text="Male" Value="0" /><dx:ListEditItem Text="Female" Value="1" /></Items></dx:ASPxRadioButtonList><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
