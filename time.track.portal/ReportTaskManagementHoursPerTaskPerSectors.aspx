<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportTaskManagementHoursPerTaskPerSectors" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <p><dx:ASPxLabel ID="ASPxLabelDep" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" Tree="CostCenterTasks" /></p>
            <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
               <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" /></p>
            <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn Name="task" FieldName="task" />
                    <dx:GridViewDataTextColumn Name="sector" FieldName="sector" />
                    <dx:GridViewDataTextColumn Name="employeeNumber" FieldName="employeeNumber" />
                    <dx:GridViewDataTextColumn Name="employee" FieldName="employee" />
                    <dx:GridViewDataTextColumn Name="machine" FieldName="machine" />
                    <dx:GridViewDataTextColumn Name="totalMinutes" FieldName="totalMinutes" />
                    <dx:GridViewDataTextColumn Name="cost" FieldName="cost" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
