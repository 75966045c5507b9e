<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_SectorsDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <p><dx:ASPxLabel ID="ASPxLabelCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelNumber" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumber" runat="server" /></p>
    <p><dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxLastSector" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelMachines" runat="server" /> <dx:ASPxCheckBoxList ID="ASPxCheckBoxListMachines" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelSectorsDependent" runat="server" /> <dx:ASPxCheckBoxList ID="ASPxCheckBoxSectorsDependent" runat="server" /></p>
</asp:Content>
