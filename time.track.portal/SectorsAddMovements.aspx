<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_SectorsAddMovements" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxComboBox ID="ASPxComboBoxSector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxSector_SelectedIndexChanged" />
       <dx:ASPxComboBox ID="ASPxComboBoxTasks" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxTasks_SelectedIndexChanged" /></p>
    <p><dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" /></DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
    <p><uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p><dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" EditFormat="DateTime" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" EditFormat="DateTime" /></p>
    <p><dx:ASPxTimeEdit ID="ASPxTimeEditExtraHours" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditBreakHours" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditDriveHours" runat="server" /></p>
    <p><dx:ASPxMemo ID="ASPxMemoobservations" runat="server" /></p>
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" Text="Gravar" OnClick="ASPxButtonSave_Click" />
</asp:Content>
