<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.GerhupAbsences" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel5" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxDiscount" runat="server" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="professionalSituation" />
                    <dx:GridViewDataTextColumn FieldName="beginDate" />
                    <dx:GridViewDataTextColumn FieldName="endDate" />
                    <dx:GridViewDataTextColumn FieldName="code" />
                    <dx:GridViewDataTextColumn FieldName="hours" />
                    <dx:GridViewDataTextColumn FieldName="beginTime" />
                    <dx:GridViewDataTextColumn FieldName="endTime" />
                    <dx:GridViewDataTextColumn FieldName="relationship" />
                    <dx:GridViewDataTextColumn FieldName="familyCode" />
                    <dx:GridViewDataTextColumn FieldName="name" />
                    <dx:GridViewDataTextColumn FieldName="comments" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
