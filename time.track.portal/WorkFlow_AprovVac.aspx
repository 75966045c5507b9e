<%@ Page Language="C#" AutoEventWireup="true" Inherits="WorkFlow_AprovVac" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" ValueType="System.Int32" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" Text="&#8635;" OnClick="ASPxButtonRecalc_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="TotalVacationDays" />
            <dx:GridViewDataTextColumn FieldName="ApprovedVacationDays" />
            <dx:GridViewDataTextColumn FieldName="PendingVacationDays" />
            <dx:GridViewDataTextColumn Name="val/app" FieldName="IdEmployee">
                <DataItemTemplate>
                    <dx:ASPxButton ID="ASPxButtonApp" runat="server" Text="OK" CommandArgument='<%# Eval("IdEmployee") %>' OnCommand="ButtonApprove_Command" />
                    <dx:ASPxButton ID="ASPxButtonNotApp" runat="server" Text="X" CommandArgument='<%# Eval("IdEmployee") %>' OnCommand="ButtonReject_Command" />
                    <dx:ASPxButton ID="ASPxButtonDetails" runat="server" Text="..." CommandArgument='<%# Eval("IdEmployee") %>' OnCommand="ButtonDetails_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
