<%@ Page Language="C#" AutoEventWireup="true" Inherits="StatisticsList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" Text="Recalculate" OnClick="ASPxButtonRecalc_Click" />
        <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" Text="Departments:" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelDate" runat="server" Text="Date:" />
        <dx:ASPxDateEdit ID="ASPxDateEditDate" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEditDate_DateChanged" />
        <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" Text="Filter:" />
        <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged">
            <Items>
                <dx:ListEditItem Value="0" Text="In" />
                <dx:ListEditItem Value="1" Text="Late" />
                <dx:ListEditItem Value="2" Text="Faults" />
                <dx:ListEditItem Value="3" Text="On break" />
                <dx:ListEditItem Value="4" Text="Vacations" />
                <dx:ListEditItem Value="5" Text="Absences" />
                <dx:ListEditItem Value="6" Text="Extra hours" />
                <dx:ListEditItem Value="7" Text="Others" />
            </Items>
        </dx:ASPxRadioButtonList>
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn Name="Number" FieldName="Number" />
            <dx:GridViewDataTextColumn Name="Name" FieldName="Name" />
            <dx:GridViewDataTextColumn Name="Department" FieldName="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
