<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeesDeviceComms" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
            <dx:ASPxLabel ID="ASPxLabel5" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0"><Items><dx:ListEditItem Value="5" /><dx:ListEditItem Value="4" /><dx:ListEditItem Value="7" /></Items></dx:ASPxRadioButtonList>
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idCommandsDevices">
            <Columns>
                <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
                <dx:GridViewDataTextColumn FieldName="deviceName" />
                <dx:GridViewDataTextColumn FieldName="description" />
                <dx:GridViewDataTextColumn FieldName="parameters" />
                <dx:GridViewDataCheckColumn FieldName="done" />
                <dx:GridViewDataDateColumn FieldName="createdAt" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
