<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_TaskManagementList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDisable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDisable_CheckedChanged" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idTaskManagement" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataTextColumn FieldName="indexName" />
            <dx:GridViewDataTextColumn FieldName="activeText">
                <DataItemTemplate>
                    <%# Eval("activeText") %>
                    <asp:Image ID="ImageEnable" runat="server" AlternateText="on" />
                    <asp:Image ID="ImageDisable" runat="server" AlternateText="off" />
                    <asp:ImageButton ID="ImageButtonEnable" runat="server" AlternateText="+" CommandArgument='<%# Eval("idTaskManagement") + ";" + Eval("name") %>' OnCommand="ImageButtonEnable_Command" />
                    <asp:ImageButton ID="ImageButtonDisable" runat="server" AlternateText="-" CommandArgument='<%# Eval("idTaskManagement") + ";" + Eval("name") %>' OnCommand="ImageButtonDisable_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
