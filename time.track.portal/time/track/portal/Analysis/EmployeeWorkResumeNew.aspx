<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.Analysis.EmployeeWorkResumeNew" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxButton ID="ASPxButtonRecalcData" runat="server" OnClick="ButtonRecalcData_Click" />
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idEmployee" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="emplName" />
            <dx:GridViewDataDateColumn FieldName="date" />
            <dx:GridViewDataTextColumn FieldName="schedule" />
            <dx:GridViewDataCheckColumn FieldName="closed" />
            <dx:GridViewDataCheckColumn FieldName="closedToEmployees" />
            <dx:GridViewDataTextColumn FieldName="idWorkResume">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonApp" runat="server" AlternateText="Close" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("emplName") + ";" + Eval("date") %>' OnCommand="ImageButtonApp_Command" />
                    <asp:ImageButton ID="ImageButtonNotApp" runat="server" AlternateText="Reopen" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("emplName") + ";" + Eval("date") %>' OnCommand="ImageButtonNotApp_Command" />
                    <asp:ImageButton ID="ImageButtonclosedToEmployees" runat="server" AlternateText="Close to employees" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("emplName") + ";" + Eval("date") %>' OnCommand="ImageButtonclosedToEmployees_Command" />
                    <asp:ImageButton ID="ImageButtonNotclosedToEmployees" runat="server" AlternateText="Reopen to employees" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("emplName") + ";" + Eval("date") %>' OnCommand="ImageButtonNotclosedToEmployees_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
