<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrack.Telework_ListMovementsTelework" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxGridView ID="gridList" runat="server" KeyFieldName="idMoviments">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataDateColumn FieldName="date"><PropertiesDateEdit DisplayFormatString="dd-MM-yyyy HH:mm" /></dx:GridViewDataDateColumn>
            <dx:GridViewDataTextColumn FieldName="totalImages">
                <DataItemTemplate>
                    <%# Eval("totalImages") %>
                    <asp:ImageButton ID="ImageButtonEdit" runat="server" AlternateText="Pictures" CommandArgument='<%# Eval("idMoviments") %>' OnCommand="ImageButtonEdit_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
