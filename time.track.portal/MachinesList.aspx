<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_MachinesList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idMachines" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="editButton" /><dx:GridViewCommandColumnCustomButton ID="deleteButton" /></CustomButtons></dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataTextColumn FieldName="price" />
            <dx:GridViewDataTextColumn FieldName="activeText">
                <DataItemTemplate>
                    <%# Eval("activeText") %>
                    <asp:ImageButton ID="ImageButtonEnable" runat="server" AlternateText="+" CommandArgument='<%# Eval("idMachines") + ";" + Eval("code") %>' OnCommand="ImageButtonEnable_Command" />
                    <asp:ImageButton ID="ImageButtonDisable" runat="server" AlternateText="-" CommandArgument='<%# Eval("idMachines") + ";" + Eval("code") %>' OnCommand="ImageButtonDisable_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
