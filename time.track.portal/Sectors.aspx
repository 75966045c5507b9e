<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_Sectors" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idSectors" OnRowDeleting="ASPxGridView1_RowDeleting" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataTextColumn FieldName="activeText">
                <DataItemTemplate>
                    <%# Eval("activeText") %>
                    <asp:ImageButton ID="ImageButtonEnable" runat="server" AlternateText="+" CommandArgument='<%# Eval("idSectors") + ";" + Eval("name") %>' OnCommand="ImageButtonEnable_Command" />
                    <asp:ImageButton ID="ImageButtonDisable" runat="server" AlternateText="-" CommandArgument='<%# Eval("idSectors") + ";" + Eval("name") %>' OnCommand="ImageButtonDisable_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
