<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportTaskManagementMachineHoursBySector" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <p><dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
               <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" /></DropDownWindowTemplate></dx:ASPxDropDownEdit></p>
            <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
               <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" /></p>
            <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn Name="sector" FieldName="sector" />
                    <dx:GridViewDataTextColumn Name="task" FieldName="task" />
                    <dx:GridViewDataTextColumn Name="machine" FieldName="machine" />
                    <dx:GridViewDataTextColumn Name="employeestarted" FieldName="employeestarted" />
                    <dx:GridViewDataTextColumn Name="employeeFinished" FieldName="employeeFinished" />
                    <dx:GridViewDataTextColumn Name="totalMinutes" FieldName="totalMinutes" />
                    <dx:GridViewDataTextColumn Name="cost" FieldName="cost" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
